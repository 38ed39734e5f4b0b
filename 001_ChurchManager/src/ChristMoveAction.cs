namespace ChurchManager
{
    /// <summary>Direction a row is moved in.</summary>
    public enum ChristMoveAction
    {
        Up,
        Down
    }
}
