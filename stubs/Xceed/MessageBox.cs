/*
 * Stand-in for the Extended WPF Toolkit's message box (Xceed.Wpf.Toolkit.MessageBox): the two
 * overloads the library calls, handed on to the standard WPF message box.
 */
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button)
        {
            return owner == null
                ? System.Windows.MessageBox.Show(messageText, caption, button)
                : System.Windows.MessageBox.Show(owner, messageText, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return owner == null
                ? System.Windows.MessageBox.Show(messageText, caption, button, icon)
                : System.Windows.MessageBox.Show(owner, messageText, caption, button, icon);
        }
    }
}
