/*
 * Holds a numeric Id and a display Name; it has no logic and no change notification.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace SeldeTro.Dashboard.Home
{
    public sealed class AutoLoginChoiceVm
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
