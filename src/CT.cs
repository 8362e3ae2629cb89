/*
 * Defines every text the tool shows as a settable property with an English default.
 * UIBaseConfig.Current forwards to BaseConfig<CT>.Current, so every caller reads the same shared
 * instance.
 */
using Sunny.UI;

namespace Obsalin
{
    /// <summary>The texts the tool shows. Completed and SessionNotCompleted hold the placeholder STOP_TOOLS_NAME.</summary>
    public class CT
    {
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
        public string StopByUser { get; set; } = "Stopped by the user.";
        public string ReadyToStart { get; set; } = "Ready to start.";
        /// <summary>
        /// Carries the same STOP_TOOLS_NAME placeholder as Completed. The detail pass replaces that
        /// placeholder with ToolName before it shows a text.
        /// </summary>
        public string SessionNotCompleted { get; set; } = "The last session of STOP_TOOLS_NAME was not completed. Continue it?";
        public string Completed { get; set; } = "STOP_TOOLS_NAME has completed its work.";
        public string Data { get; set; } = "data";
        public string DetailDataNotFound { get; set; } = "detail data not found";
        public string DuplicateData { get; set; } = "duplicate data";
        public string GetDetail { get; set; } = "Get detail";
        public string GetList { get; set; } = "Get list";
        public string GoToPage { get; set; } = "Go to page";
        public string LinkNextPageNotFound { get; set; } = "The link to the next page was not found.";
        public string NoResultStop { get; set; } = "No result found, the search has stopped.";
        public string ReachedLimitList { get; set; } = "Reached the end of the list.";
        public string ReachedLimitScroll { get; set; } = "Reached the scroll limit.";
        /// <summary>
        /// Has no closing period because the list pass formats it together with the target limit
        /// and the Data word.
        /// </summary>
        public string ReachedLimitTarget { get; set; } = "Reached the target limit";
        public string PhoneInitial { get; set; } = "Phone initials";
        public string Options { get; set; } = "Options";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "Username";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only leads with a phone";
        public string Interval { get; set; } = "Interval";
        public string NextPage { get; set; } = "Next page";
        public string Seconds { get; set; } = "seconds";
        /// <summary>
        /// The form's load handler splits this one-per-line text into patterns and hands them to
        /// the browser's URL filter.
        /// </summary>
        public string FilterBlockedUrls { get; set; } = "Blocked URLs (one a line)";
        public string ResetDefault { get; set; } = "Reset to default";
    }

    public static class UIBaseConfig
    {
        /// <summary>
        /// An expression-bodied property, so each read asks BaseConfig&lt;CT&gt;.Current again
        /// rather than keeping a value taken once.
        /// </summary>
        public static CT Current => BaseConfig<CT>.Current;
    }
}
