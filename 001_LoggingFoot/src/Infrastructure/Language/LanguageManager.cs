/*
 * Keeps one shared instance that switches the current thread's culture and the Language resource
 * culture together, then raises a change notice for "Language" so bound texts read again.
 * GetResourceString reads a key on the dispatcher captured when the instance was built, so
 * ChangeCultureInfo must have run once before it returns anything but an empty string.
 */
using LoggingFoot.ViewPackages.Base;
using System;
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Windows.Threading;

namespace LoggingFoot.Infrastructure.Language
{
    public class LanguageManager : BindingBase
    {
        public Language Language { get; } = new Language();
          
        /// <summary>
        /// Built during static initialization, so the dispatcher captured below belongs to
        /// whichever thread first touches this type.
        /// </summary>
        public static LanguageManager Instance { get; private set; } = new LanguageManager();
        public static ResourceManager _resourceManager;

        private Dispatcher _uiDispatcher { get; set; }

        private LanguageManager()
        {
            _uiDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        public String GetResourceString(String resourceKey)
        {
            // Stays empty until ChangeCultureInfo has set the resource manager.
            if (_resourceManager == null) return string.Empty;

            Func<string, string> callBack = _GetResourceDispatcher;
            // Invoke blocks the caller until the lookup has run on the captured dispatcher thread.
            return (string)_uiDispatcher.Invoke(callBack, resourceKey);
        }

        public void ChangeCultureInfo(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            // Texts read on worker threads (the domain's messages) follow the chosen language too.
            Language.Culture = culture;

            // The embedded resource that the designer class reads.
            _resourceManager = Language.ResourceManager;

            _OnPropertyChanged("Language");
        }
        private static string _GetResourceDispatcher(string resourceKey)
        {
            return _resourceManager.GetString(resourceKey);
        }
    }
}
