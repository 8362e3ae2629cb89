/*
 * One target to process, with its progress held as a ProcessProgress int that starts at Waiting.
 * TempId holds an ExtId and checks a target against it.
 */
namespace Obsalin
{
    public class LeadTarget
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string ToolCode { get; set; }
        public string Keyword { get; set; }
        public int Progres { get; set; } = ProcessProgress.Waiting;

        public LeadTarget(string id, string name, string url, string toolCode, string keyword)
        {
            Id = id;
            Name = name;
            Url = url;
            ToolCode = toolCode;
            Keyword = keyword;
        }
    }

    public static class ProcessProgress
    {
        public const int Waiting = 0;
        public const int Process = 1;
        public const int Finish = 2;
    }

    public class TempId
    {
        public string ExtId { get; set; }

        /// <summary>
        /// Uses string ==, so the match is ordinal and case-sensitive, and two nulls count as a
        /// match.
        /// </summary>
        public bool IsExist(LeadTarget target) => target.Id == ExtId;
    }
}
