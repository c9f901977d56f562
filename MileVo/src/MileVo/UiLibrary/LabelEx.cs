using System.Windows.Controls;

namespace UiLibrary
{
    /// <summary>
    /// The label of the reminder and settings views.
    /// </summary>
    public class LabelEx : Label
    {
    }
}
