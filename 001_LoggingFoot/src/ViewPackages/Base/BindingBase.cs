using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace LoggingFoot.ViewPackages.Base
{
    /// <summary>
    /// Base of the bindable objects: raises change notifications and names properties from
    /// expressions, so binding paths are written without string literals.
    /// </summary>
    public abstract class BindingBase : INotifyPropertyChanged
    {
        /// <summary>
        /// プロパティが変更されたときに発生します。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the listeners that the named property has changed.
        /// </summary>
        /// <param name="property">変更されたプロパティの名前</param>
        protected void _OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Returns the member name of an expression such as () => Prop or () => obj.Prop. The
        /// member is never read, so obj may be null. A value type read as a reference type comes
        /// wrapped in a Convert node, which is unwrapped first.
        /// </summary>
        /// <param name="property">メンバーを参照する式</param>
        /// <returns>メンバーの名前</returns>
        internal static string _GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = (property.Body is UnaryExpression unary) ? unary.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
