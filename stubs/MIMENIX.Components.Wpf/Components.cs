// Stand-in for the maker's WPF controls library MIMENIX.Components.Wpf, which cannot be had: an
// exception window and the requests a view model sends for the view to show a window, a dialog,
// a message box or a help file.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace MIMENIX.Components.Wpf.Controls
{
    /// <summary>
    /// Shows an error's message and stack trace.
    /// </summary>
    public class ExceptionMessageBox : Window
    {
        public ExceptionMessageBox()
        {
            Width = 600;
            Height = 300;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        public ExceptionMessageBox(Exception p_oException) : this()
        {
            Message = p_oException.Message;
            StackTrace = p_oException.StackTrace;
        }

        public MessageBoxImage Image { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }

        public bool? ShowDialog(Window p_oOwner)
        {
            Owner = p_oOwner;
            return ShowDialog();
        }

        protected override void OnSourceInitialized(EventArgs p_oEventArgs)
        {
            base.OnSourceInitialized(p_oEventArgs);
            Title = Image.ToString();
            Content = new TextBox { Text = Message + Environment.NewLine + Environment.NewLine + StackTrace, IsReadOnly = true, TextWrapping = TextWrapping.Wrap };
        }
    }
}

namespace MIMENIX.Components.Wpf.Messenger
{
    /// <summary>
    /// Asks the receiving view to show the window modally.
    /// </summary>
    public class DialogRequest
    {
        public DialogRequest(Window p_oWindow)
        {
            Window = p_oWindow;
        }

        public Window Window { get; }

        public bool? ShowDialog(Window p_oOwner)
        {
            Window.Owner = p_oOwner;
            return Window.ShowDialog();
        }
    }

    /// <summary>
    /// Asks the receiving view to show a window; it is shown as a dialog.
    /// </summary>
    public class WindowRequest : DialogRequest
    {
        public WindowRequest(Window p_oWindow) : base(p_oWindow)
        {
        }
    }

    /// <summary>
    /// Asks for the help file to be opened with the program the system has for it.
    /// </summary>
    public class HelpRequest
    {
        public HelpRequest(string p_strHelpFile)
        {
            HelpFile = p_strHelpFile;
        }

        public string HelpFile { get; }

        public void Show(Window p_oOwner)
        {
            if (File.Exists(HelpFile))
                Process.Start(HelpFile);
        }
    }

    /// <summary>
    /// Asks for a message box; Result holds the answer after Show.
    /// </summary>
    public class MessageBoxRequest
    {
        public string Caption { get; set; }
        public string Text { get; set; }
        public MessageBoxImage Icon { get; set; }
        public MessageBoxButton Button { get; set; }
        public MessageBoxResult Result { get; set; }

        public void Show(Window p_oOwner)
        {
            Result = p_oOwner == null
                ? MessageBox.Show(Text, Caption, Button, Icon)
                : MessageBox.Show(p_oOwner, Text, Caption, Button, Icon);
        }
    }
}

namespace MIMENIX.Components.Wpf.Constants
{
    /// <summary>
    /// Messenger tokens of the views.
    /// </summary>
    public static class MessengerTokens
    {
        public const string ParametersView = "ParametersView";
    }
}
