/*
 * Exposes a COM-visible object that the browser page's script calls with a picked postal address.
 * It trims each value into one address object and passes that object to the owning window. The
 * same instance is reused and overwritten on every call.
 */
using System;
using System.Windows;

using System.Runtime.InteropServices;                     // ComVisibleAttribute
using System.Security.Permissions;

namespace ChurchManager.ViewWindow
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ScriptingHelper_DaumPost
    {
        i_ScriptingHelper_DaumPost_CallBack callBack_Obj;
        ScriptingHelper_DaumPost_Address callBack_Address;

        public ScriptingHelper_DaumPost(i_ScriptingHelper_DaumPost_CallBack argObject)
        {
            callBack_Obj = argObject;
            // Reused across calls; the window copies its fields out, so a later call does not
            // change an address already taken.
            callBack_Address = new ScriptingHelper_DaumPost_Address();
        }

        public void Callback_DaumPost(string zonecode, string postcode1, string postcode2
            , string fullRoadAddr, string jibunAddress)
        {
            // A null argument from the script would throw here, because Trim is called on it.
            callBack_Address.zonecode = zonecode.Trim();
            callBack_Address.postcode1 = postcode1.Trim();
            callBack_Address.postcode2 = postcode2.Trim();
            callBack_Address.fullRoadAddr = fullRoadAddr.Trim();
            callBack_Address.jibunAddress = jibunAddress.Trim();
            callBack_Address.isEmpty = false;

            callBack_Obj.activePost(callBack_Address);
        }
    }
}
