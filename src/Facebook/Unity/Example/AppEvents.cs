/*
 * Draws one button that logs an achievement-unlocked app event with a description parameter, then
 * points the log at this app's analytics page.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                // The null second argument attaches no numeric value to the event.
                FB.LogAppEvent(
                    "fb_mobile_achievement_unlocked",
                    null,
                    new Dictionary<string, object>() { { "fb_description", "Clicked 'Log AppEvent' button" } });
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
