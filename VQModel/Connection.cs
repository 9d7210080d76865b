using System.Configuration;
using System.Data.Common;

namespace VQModel
{
    /// <summary>
    /// Opens the connection named "VQModel" in the configuration file, through its provider factory.
    /// </summary>
    internal static class Connection
    {
        private static readonly ConnectionStringSettings Setting = ConfigurationManager.ConnectionStrings["VQModel"];
        private static readonly DbProviderFactory Factory = DbProviderFactories.GetFactory(Setting.ProviderName);

        public static DbConnection Create()
        {
            DbConnection connection = Factory.CreateConnection();
            connection.ConnectionString = Setting.ConnectionString;
            return connection;
        }
    }
}
