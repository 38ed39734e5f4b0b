namespace ChurchManager.ViewWindow
{
    /// <summary>What receives the address the postcode page picked.</summary>
    public interface i_ScriptingHelper_DaumPost_CallBack
    {
        void activePost(ScriptingHelper_DaumPost_Address _CallBAck_Data);
    }
}
