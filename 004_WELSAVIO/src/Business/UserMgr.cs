namespace WELSAVIO.Business
{
    /// <summary>
    /// The signed-in user's data for all windows ("UM"); the pages keep the software
    /// configuration (JSON, e.g. "helpUrl") here.
    /// </summary>
    public class UserMgr
    {
        public static UserMgr Instance { get; } = new UserMgr();

        private string _softwareConfig;

        public string GetSoftwareConfig() => _softwareConfig;

        public void SetSoftwareConfig(string config) => _softwareConfig = config;
    }
}
