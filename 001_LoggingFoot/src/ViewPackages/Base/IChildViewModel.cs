namespace LoggingFoot.ViewPackages.Base
{
    /// <summary>
    /// Marks a view model that another view model creates and owns, so VmViewController leaves it
    /// out.
    /// </summary>
    public interface IChildViewModel
    {
    }
}
