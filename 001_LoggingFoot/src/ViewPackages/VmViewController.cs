/*
 * Creates and drives the set of view models: Initialize builds the domain factories, then
 * instantiates each view model type found by reflection and stores it under its type name, and the
 * named properties look them up from that dictionary. Startup, StartupCompleted, Exit and UpdateUI
 * broadcast the matching lifecycle call to every stored view model, so Initialize has to run
 * before any of them.
 */
using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.ViewPackages.Base;
using LoggingFoot.ViewPackages.FooterBar;
using LoggingFoot.ViewPackages.FooterBar.ViewModel;
using LoggingFoot.ViewPackages.LoggingView.ViewModel;
using LoggingFoot.ViewPackages.MainMenu.ViewModel;
using LoggingFoot.ViewPackages.MainWindow.ViewModel;
using LoggingFoot.ViewPackages.SearchWindow.ViewModel;
using LoggingFoot.ViewPackages.SettingWindow.ViewModel;
using LoggingFoot.ViewPackages.ToolBar.ViewModel;
using LoggingFoot.ViewPackages.VersionWindow.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

namespace LoggingFoot.ViewPackages
{
    public class VmViewController
    {
        /// <summary>
        /// Null until CreateInstance runs.
        /// </summary>
        internal static VmViewController ViewController { get; private set; }

        internal static void CreateInstance()
        {
            ViewController = new VmViewController();
        }

        //ViewModelBase Dictionary
        private Dictionary<String, ViewModelBase> _vmList { get; set; }
        /// <summary>
        /// Each of these properties throws KeyNotFoundException if that view model type was not
        /// picked up by Initialize.
        /// </summary>
        public ViewModelBase MainWindow => _vmList[nameof(VmMainWindow)];
        public ViewModelBase MainMenu => _vmList[nameof(VmMainMenu)];
        public ViewModelBase ToolBar => _vmList[nameof(VmToolBar)];
        public ViewModelBase FooterBar => _vmList[nameof(VmFooterBar)];
        public ViewModelBase LoggingView => _vmList[nameof(VmLoggingView)];
        public ViewModelBase SettingWindow => _vmList[nameof(VmSettingWindow)];
        public ViewModelBase GeneralSetting => _vmList[nameof(VmGeneralSetting)];
        public ViewModelBase VisibilityFilter => _vmList[nameof(LoggingFoot.ViewPackages.SettingWindow.ViewModel.VmVisibilityfilter)];
        public ViewModelBase ColoringFilter => _vmList[nameof(LoggingFoot.ViewPackages.SettingWindow.ViewModel.VmColoringFilter)];
        public ViewModelBase AdvancedSetting => _vmList[nameof(LoggingFoot.ViewPackages.SettingWindow.ViewModel.VmAdvancedSetting)];

        public ViewModelBase SearchWindow => _vmList[nameof(VmSearchWindow)];
        public ViewModelBase AdvancedSearchWindow => _vmList[nameof(VmAdvancedSearchWindow)];
        public ViewModelBase VersionWindow => _vmList[nameof(VmVersionWindow)];


        private VmViewController()
        {
        }

        internal void Initialize()
        {
            // Created first because each ViewModelBase constructor subscribes to
            // DomainDataAccessorFactory.Instance.
            DomainDataAccessorFactory.CreateInstance();
            DomainServiceFactory.CreateInstance();

            _vmList = new Dictionary<string, ViewModelBase>();

            Array.ForEach(Assembly.GetExecutingAssembly().GetTypes(), 
                (type) => {
                    // A type qualifies only when it implements an interface named
                    // IFactoryViewModel and its direct base class is named ViewModelBase; deeper
                    // subclasses are not collected. Two matching types with the same simple name
                    // would make Add throw.
                    if(type.GetInterface(nameof(IFactoryViewModel)) != null && 
                    (type.BaseType != null && type.BaseType.Name == nameof(ViewModelBase)) )
                    {
                        _vmList.Add(type.Name, Activator.CreateInstance(type) as ViewModelBase);
                    }
                }
            );
        }

        internal void Startup()
        {
            // Every view model finishes Startup before any of them gets its first UpdateUILanguage
            // call; ToList takes a snapshot of the entries.
            _vmList.ToList().ForEach((action) => { action.Value.Startup(this); });
            _vmList.ToList().ForEach((action) => { action.Value.UpdateUILanguage(); });
        }

        internal void StartupCompleted(string[] args)
        {
            _vmList.ToList().ForEach((action) => { action.Value.StartupCompleted(args); });
        }

        internal void Exit(NameValueCollection appsettings)
        {
            // An absent or null setting leaves argfiles empty; the domain exits with it before the
            // view models exit.
            string key = ConstDefinitions.APP_CONFIGRATION_KEY_FILEPATH;
            string argfiles = string.Empty;

            if (appsettings != null && appsettings[key] != null)
            {
                argfiles = appsettings[key];
            }

            DomainDataAccessorFactory.Instance.Exit(argfiles);
            _vmList.ToList().ForEach((action) => { action.Value.Exit(); });
        }

        internal void UpdateUI()
        {
            // Same language pass that Startup runs, repeated for every stored view model.
            _vmList.ToList().ForEach((action) => { action.Value.UpdateUILanguage(); });
        }
    }
}
