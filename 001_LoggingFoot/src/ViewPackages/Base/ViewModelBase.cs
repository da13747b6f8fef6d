/*
 * Gives view models a per-property value store built by reflection: the constructor creates one
 * PropertyData box for each public property of the concrete type, keyed by property name. The Get
 * and Set helpers find a box by caller member name or by a member-access lambda; plain setters
 * store and then raise the change notice, the Initial variants store silently, and the Conditon
 * variants store only when a predicate accepts the value. The constructor also subscribes to
 * domain data changes and forwards each one to _UpdateDomainData on the dispatcher thread captured
 * at construction. CreateView loads XAML and, for windows, shrinks oversized ones to 80% of the
 * work area.
 */
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Service;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;

namespace LoggingFoot.ViewPackages.Base
{
    public abstract class ViewModelBase : BindingBase
    {
        protected DomainBase _domain { get; set; }

        /// <summary>
        /// Keys are property names; values are PropertyData&lt;T&gt; boxes typed to match each
        /// property, so a getter or setter must use that exact type or the cast throws.
        /// </summary>
        private Dictionary<string, dynamic> _propList = null;

        protected abstract void _UpdateDomainData(IDomainDataAccessor dda);

        public virtual Window OwnerWindow { get; }

        // virtual function
        public virtual void Startup(Object context) { }
        public virtual void StartupCompleted(params string[] args) { }
        public virtual void Exit() { }
        public virtual void UpdateUILanguage() { }

        protected System.Windows.Threading.Dispatcher _Dispatcher { get; private set; }

        protected ViewModelBase()
        {
            _Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            _propList = new Dictionary<string, dynamic>();

            // GetProperties covers the concrete type's public properties, inherited ones included,
            // so every bindable property has a box before any getter runs.
            Array.ForEach(GetType().GetProperties(), (prop)=> 
            {
                // dynamic lets boxes of different closed generic types share one dictionary.
                dynamic ptype = Activator.CreateInstance(typeof(PropertyData<>).MakeGenericType(prop.PropertyType));
                _propList.Add(prop.Name, ptype);
            });
            
            // The factory instance must exist before any view model is constructed.
            DomainDataAccessorFactory.Instance.DomainDataChanged += _UpdateModelFacade;
        }

        protected TYPE GetPropertyData<TYPE>([CallerMemberName]string property = null)
        {
            // An unknown name throws KeyNotFoundException; a TYPE different from the property's
            // own type throws InvalidCastException.
            return ((PropertyData<TYPE>)_propList[property]).Data;
        }

        protected TYPE GetPropertyData<TYPE>(System.Linq.Expressions.Expression<Func<TYPE>> property)
        {
            // The lambda body must be a plain member access such as () => Title, or this cast
            // throws; only the member's name is used.
            var memberExpr = (System.Linq.Expressions.MemberExpression)property.Body;
            string keyname = memberExpr.Member.Name;

            return ((PropertyData<TYPE>)_propList[keyname]).Data;
        }


        protected void SetPropertyData<TYPE>(TYPE val, [CallerMemberName]string property = null)
        {
            var list = (PropertyData<TYPE>)_propList[property];
            list.Data = val;
            _OnPropertyChanged(property);
        }

        protected void SetPropertyData<TYPE>(TYPE val, System.Linq.Expressions.Expression<Func<TYPE>> property)
        {
            var memberExpr = (System.Linq.Expressions.MemberExpression)property.Body;
            string name = memberExpr.Member.Name;

            var list = (PropertyData<TYPE>)_propList[name];
            list.Data = val;

            _OnPropertyChanged(name);
        }

        protected void SetPropertyData<TYPE>(TYPE val, Action<TYPE> action, [CallerMemberName]string property = null)
        {
            var list = (PropertyData<TYPE>)_propList[property];
            list.Data = val;
            _OnPropertyChanged(property);

            // The callback runs after listeners have been notified, and receives the new value.
            if (action != null)
            {
                action(val);
            }
        }

        protected void SetPropertyData<TYPE>(TYPE val, System.Linq.Expressions.Expression<Func<TYPE>> property, Action<TYPE> action)
        {
            var memberExpr = (System.Linq.Expressions.MemberExpression)property.Body;
            string name = memberExpr.Member.Name;

            var list = (PropertyData<TYPE>)_propList[name];
            list.Data = val;

            _OnPropertyChanged(name);
            if (action != null)
            {
                action(val);
            }
        }

        protected void SetConditonData<TYPE>(TYPE val, Func<TYPE, bool> action, [CallerMemberName]string property = null)
        {
            var list = (PropertyData<TYPE>)_propList[property];

            // A null predicate means the value is never stored; a rejected value leaves the box
            // and listeners untouched.
            if (action != null && action(val))
            {
                list.Data = val;
                _OnPropertyChanged(property);
            }
        }

        protected void SetConditonData<TYPE>(TYPE val, System.Linq.Expressions.Expression<Func<TYPE>> property, Func<TYPE, bool> action)
        {
            var memberExpr = (System.Linq.Expressions.MemberExpression)property.Body;
            string name = memberExpr.Member.Name;

            var list = (PropertyData<TYPE>)_propList[name];

            if (action != null && action(val))
            {
                list.Data = val;
                _OnPropertyChanged(name);
            }
        }

        protected void SetPropertyInitialData<TYPE>(TYPE val, [CallerMemberName] string property = null)
        {
            // Stores without raising a change notice.
            var list = (PropertyData<TYPE>)_propList[property];
            list.Data = val;
        }

        protected void SetPropertyInitialData<TYPE>(TYPE val, System.Linq.Expressions.Expression<Func<TYPE>> property)
        {
            var memberExpr = (System.Linq.Expressions.MemberExpression)property.Body;
            string name = memberExpr.Member.Name;

            var list = (PropertyData<TYPE>)_propList[name];
            list.Data = val;
        }

        protected virtual T CreateView<T>(string viewlocation)
        {
            T view = default(T);

            try
            {
                // Any failure, such as a bad URI or a loaded object that is not a T, is swallowed
                // and default(T) is returned.
                view = (T)Application.LoadComponent(new Uri(viewlocation, UriKind.RelativeOrAbsolute));

                // The size check then runs when the window's native handle is created, before it
                // is shown.
                if (view is Window)
                {
                    (view as Window).SourceInitialized += _OnWindowSourceInitialized;
                }
            }
            catch { }

            return view;
        }

        protected BitmapSource GetAppResourceImage(string imagefile)
        {
            // Resolves images under the AppImageResources folder of the view packages resource
            // root.
            return new BitmapImage(new Uri($"{VmViewDefinitions.RootURI}AppImageResources/{imagefile}", UriKind.RelativeOrAbsolute));
        }

        protected System.IO.Stream GetAppResourceStream(string imagefile)
        {
            var streaminfo = Application.GetResourceStream(new Uri($"{VmViewDefinitions.RootURI}AppImageResources/{imagefile}", UriKind.RelativeOrAbsolute));
            return streaminfo.Stream;
        }

        /// <summary>
        /// Scales down proportionally when the larger of the width or height fractions of the work
        /// area exceeds ratio. Example: work area 1920x1040, size 1800x900, ratio 0.8: wratio
        /// 0.9375 is the larger and above 0.8, so w = 1536 and h = 900*1536/1800 = 768. Sizes
        /// within the ratio come back unchanged.
        /// </summary>
        protected (Double width, Double height) _AdjustDpiScaleSize(Double width, Double height, Double ratio)
        {
            Double w = width;
            Double h = height;
            var rect = SystemParameters.WorkArea;

            Double wratio = width / rect.Width;
            Double hratio = height / rect.Height;
            Double maxratio = Math.Max(wratio, hratio);

            if (maxratio == wratio && wratio > ratio)
            {
                w = rect.Width * ratio;
                h = height * w / width;
            }
            else if (maxratio == hratio && hratio > ratio)
            {
                h = rect.Height * ratio;
                w = width * h / height;
            }

            return (w, h);
        }

        /// <summary>
        /// Unlike _AdjustDpiScaleSize, this sets each side to ratio of the work area, so the aspect
        /// ratio is not kept, then centres the window in the work area. Example: work area
        /// 1920x1040 at (0,0), window 1000x1000, ratio 0.8: hratio 0.96 exceeds it, so the window
        /// becomes 1536x832 at left 192, top 104.
        /// </summary>
        protected void _AdjustDpiScaleRaio(Window window, Double ratio)
        {
            var rect = SystemParameters.WorkArea;

            var wratio = window.Width / rect.Width;
            var hratio = window.Height / rect.Height;

            if (wratio > ratio || hratio > ratio)
            {
                window.Width = rect.Width * ratio;
                window.Height = rect.Height * ratio;

                window.Left = (rect.Width - window.Width) / 2 + rect.Left;
                window.Top = (rect.Height - window.Height) / 2 + rect.Top;
            }
        }

        protected void _OnWindowSourceInitialized(object sender, EventArgs e)
        {
            var wind = sender as Window;
            _AdjustDpiScaleRaio(wind, 0.8);
        }

        protected void _UpdateModelFacade(IDomainDataAccessor dda)
        {
            Action<IDomainDataAccessor> callback = _UpdateDomainData;
            // Invoke is synchronous, so the raiser of DomainDataChanged waits until
            // _UpdateDomainData finishes on the dispatcher thread.
            _Dispatcher.Invoke(callback, dda);
        }


        protected virtual void _UpdateView(IDomainDataAccessor dda) { }

        protected virtual String _GetBindingRootPath()
        {
            return null;
        }
    }

    /// <summary>
    /// Mutable holder, so a value-type property can be updated in place while it sits in the
    /// dictionary.
    /// </summary>
    public class PropertyData<TYPE>
    {
        public TYPE Data { get; set; }

        public PropertyData()
        {
        }
    }

    /// <summary>
    /// Wraps delegates as a WPF command; without a predicate CanExecute returns true for every
    /// parameter.
    /// </summary>
    public class CommandHandler : System.Windows.Input.ICommand
    {
        private Action<object> _handler;
        private Func<object, bool> _canexecution;

        public event EventHandler CanExecuteChanged;

        public CommandHandler(Action<object> handler, Func<object, bool> canexecution = null)
        {
            _handler = handler;
            _canexecution = canexecution;
        }

        public bool CanExecute(object parameter)
        {
            if (_canexecution == null)
            {
                return true;
            }

            return _canexecution(parameter);
        }

        public void Execute(object parameter)
        {
            _handler(parameter);
        }
    }
}
