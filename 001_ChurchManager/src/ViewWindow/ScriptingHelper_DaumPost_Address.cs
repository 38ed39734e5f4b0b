/*
 * Holds one postal address result. A new instance starts with isEmpty true and every string empty,
 * so no field is null and an unfilled result is easy to detect.
 */
namespace ChurchManager.ViewWindow
{
    public class ScriptingHelper_DaumPost_Address
    {
        public bool isEmpty;
        public string zonecode;
        public string postcode1;
        public string postcode2;
        public string fullRoadAddr;
        public string jibunAddress;

        public ScriptingHelper_DaumPost_Address()
        {
            isEmpty = true;

            zonecode = "";
            postcode1 = "";
            postcode2 = "";
            fullRoadAddr = "";
            jibunAddress = "";
        }
    }
}
