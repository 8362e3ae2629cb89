// Stand-in for Sunny.UI, written from this project's callers (not the real library).
namespace Sunny.UI
{
    /// <summary>Colour themes; the stand-in only stores the chosen value.</summary>
    public enum UIStyle { Custom, Blue, Green, Orange, Red, Gray, White, Colorful }

    public enum UIDropDownStyle { DropDown, DropDownList }

    /// <summary>One shared T (settable).</summary>
    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; set; } = new T();
    }
}

