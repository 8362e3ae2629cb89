using Obsalin;

/// <summary>
/// Hidden strings: SERT hands its text back unchanged (no decoder is written for them).
/// </summary>
public class Module1
{
    public static string SERT(string text, int key)
    {
        return text;
    }

    /// <summary>The tool's name and version.</summary>
    public string FullName => $"{App.Name} {typeof(Module1).Assembly.GetName().Version}";
}
