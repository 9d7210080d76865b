using System.Configuration;
using System.Data.Common;

namespace VQModel
{
    /// <summary>
    /// Opens the connection named "VQModel" in the configuration file, through its provider factory.
    /// </summary>
    internal static class Connection
    {
        public static DbConnection Create()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["VQModel"];
            DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            connection.ConnectionString = setting.ConnectionString;
            return connection;
        }
    }
}
