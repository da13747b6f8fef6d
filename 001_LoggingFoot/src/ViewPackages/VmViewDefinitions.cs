/*
 * Static helpers for the view layer: resource URIs, version details read from the running
 * assembly's file, the executable's folder, the main window, and message boxes titled with the
 * product name.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.IO;
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.ViewPackages
{
    class VmViewDefinitions
    {
        internal static String RootURI
        {
            get
            {
                var assemblyname = Assembly.GetExecutingAssembly().GetName().Name;
                // For an assembly named App this yields "/App;component/viewpackages/", the root
                // ViewModelBase prefixes to image paths.
                return $"/{assemblyname};component/viewpackages/"; 
            }
        }

        /// <summary>
        /// This and the next two properties read the assembly file's version resource again on
        /// every call.
        /// </summary>
        internal static FileVersionInfo ProductVersionInfo
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            }
        }

        internal static String ProductName
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductName;
            }
        }

        internal static String AuthorName
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).CompanyName;
            }
        }

        internal static String ExecutionPath
        {
            get
            {
                // The trailing backslash lets callers append a file name directly.
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            }
        }

        internal static Window CurrentMainWindow
        {
            get { return Application.Current.MainWindow; }
        }

        /// <summary>
        /// Title shows the level's enum name; INFO and WARNING use the exclamation icon,
        /// FATAL the hand, any other level the asterisk.
        /// </summary>
        internal static void ShowErrorMessage(Window owner, EnumDefinitions.ErrorLevels error, String message)
        {
            // For FATAL this gives "<product name> - FATAL", using the enum member's name.
            string title = $"{ProductName} - {error}";
            MessageBoxImage image = MessageBoxImage.Asterisk;

            switch (error)
            {
                case EnumDefinitions.ErrorLevels.INFO:
                case EnumDefinitions.ErrorLevels.WARNING:
                    image = MessageBoxImage.Exclamation;
                    break;
                case EnumDefinitions.ErrorLevels.FATAL:
                    image = MessageBoxImage.Hand;
                    break;
            }

            MessageBox.Show(owner, message, title, MessageBoxButton.OK, image);
        }

        internal static MessageBoxResult ShowOkCancelQueryMessage(Window owner, String message )
        {
            // Both query boxes share the same Confirmation title and question icon.
            string title = $"{ProductName} - Confirmation";
            MessageBoxImage image = MessageBoxImage.Question;

            // Returns OK or Cancel; closing the box counts as Cancel.
            return MessageBox.Show(owner, message, title, MessageBoxButton.OKCancel, image);
        }

        internal static MessageBoxResult ShowYesNoQueryMessage(Window owner, String message)
        {
            string title = $"{ProductName} - Confirmation";
            MessageBoxImage image = MessageBoxImage.Question;

            // Returns Yes or No.
            return MessageBox.Show(owner, message, title, MessageBoxButton.YesNo, image);
        }
    }
}
