namespace LoggingFoot.ViewPackages.Base
{
    /// <summary>
    /// Marks a view model that VmViewController creates by itself at start, one instance per
    /// type, when the type derives directly from ViewModelBase.
    /// </summary>
    public interface IFactoryViewModel
    {
    }
}
