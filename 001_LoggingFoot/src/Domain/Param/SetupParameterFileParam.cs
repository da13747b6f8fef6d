namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// SETUP情報取得のパラメータクラス
    /// </summary>
    public class SetupParameterFileParam : Application.IDomainParam
    {
        public string FullName { get; set; }

        public SetupParameterFileParam(string fullname)
        {
            // The path is stored as given.
            this.FullName = fullname;
        }
    }
}
