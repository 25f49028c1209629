// Stand-in for the application server: hosts IKNmAdMenWCF over net.tcp on one in-memory SQLite database.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using KNmAdMenBD.ServiceReference;
using Mono.Data.Sqlite;

namespace AppServer {
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServer : IKNmAdMenWCF {
        private static readonly SqliteConnection db = OpenDatabase();
        private string user = "";
        private string company = "";

        public static ServiceHost Start(int port) {
            ServiceHost host = new ServiceHost(typeof(AppServer));
            host.AddServiceEndpoint(typeof(IKNmAdMenWCF), new NetTcpBinding(SecurityMode.None),
                "net.tcp://localhost:" + port + "/" + typeof(IKNmAdMenWCF).Name);
            host.Open();
            return host;
        }

        private static void Main(string[] args) {
            Start(int.Parse(args[0]));
            Console.WriteLine("Listening on port " + args[0]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        private static SqliteConnection OpenDatabase() {
            SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            using (SqliteCommand command = new SqliteCommand("CREATE TABLE salidas (usuario, programa, fecha); CREATE TABLE programas (codigo, ruta); CREATE TABLE rmt (usuario, datos)", connection)) {
                command.ExecuteNonQuery();
            }
            return connection;
        }

        private static SqliteCommand Command(string sql, object[] values) {
            SqliteCommand command = new SqliteCommand(sql, db);
            for (int i = 0; i < values.Length; i++) {
                command.Parameters.AddWithValue("@p" + (i + 1), values[i]);
            }
            return command;
        }

        private static DataTable Query(string sql, params object[] values) {
            lock (db) {
                using (SqliteCommand command = Command(sql, values))
                using (SqliteDataReader reader = command.ExecuteReader()) {
                    DataTable table = new DataTable("rows");
                    table.Load(reader);
                    return table;
                }
            }
        }

        private static int Run(string sql, params object[] values) {
            lock (db) {
                using (SqliteCommand command = Command(sql, values)) {
                    return command.ExecuteNonQuery();
                }
            }
        }

        private static string Name(string identifier) {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        private static DataColumnCollection Columns(string provider) {
            return Query("SELECT * FROM " + Name(provider) + " LIMIT 0").Columns;
        }

        private static string FirstColumnEquals(string provider) {
            return Name(provider) + " WHERE " + Name(Columns(provider)[0].ColumnName) + " = @p1";
        }

        private static object[] Values(DataTable table) {
            return table.Rows.Cast<DataRow>().SelectMany(row => row.ItemArray).Select(v => v is DBNull ? null : v).ToArray();
        }

        private static string Packet(DataTable table) {
            StringWriter writer = new StringWriter();
            table.WriteXml(writer, XmlWriteMode.WriteSchema);
            return writer.ToString();
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            if (string.IsNullOrEmpty(pDataIN[0] as string)) {
                pDataOUT = new object[0];
                pStError = "Debe indicar el usuario";
                return 1;
            }
            this.user = (string)pDataIN[0];
            pDataOUT = new object[] { this.user };
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN) {
            this.company = Convert.ToString(pDataIN[0]);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT) {
            pDataOUT = new object[] { this.user, this.company }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor() {
            return DateTime.Now;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            try {
                pDataOUT = Values(Query((string)pDataIN[0], pDataIN.Skip(1).ToArray()));
                pStError = "";
                return 0;
            }
            catch (SqliteException ex) {
                pDataOUT = new object[0];
                pStError = ex.Message;
                return 1;
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData) {
            DataTable table = CommandText != "" ? Query(CommandText, Params) : Query("SELECT * FROM " + Name(ProviderName));
            while (Count >= 0 && table.Rows.Count > Count) {
                table.Rows.RemoveAt(table.Rows.Count - 1);
            }
            RecsOut = table.Rows.Count;
            return Packet(table);
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            DataTable delta = new DataTable();
            delta.ReadXml(new StringReader((string)Delta));
            DataColumn[] columns = delta.Columns.Cast<DataColumn>().ToArray();
            string insert = "INSERT INTO " + Name(ProviderName) + " (" + string.Join(", ", columns.Select(c => Name(c.ColumnName)))
                + ") VALUES (" + string.Join(", ", columns.Select(c => "@p" + (c.Ordinal + 1))) + ")";
            ErrorCount = 0;
            foreach (DataRow row in delta.Rows) {
                try {
                    Run(insert, row.ItemArray);
                }
                catch (SqliteException) {
                    ErrorCount++;
                }
            }
            return null;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            OwnerData = Run(CommandText, Params as object[] ?? new object[] { Params });
        }

        public object AS_GetProviderNames() {
            return string.Join("\n", Values(Query("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name")));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            return string.Join("\n", Columns(ProviderName).Cast<DataColumn>().Select(c => c.ColumnName));
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            return Packet(Query("SELECT * FROM " + FirstColumnEquals(ProviderName), Row));
        }

        public object AS_DataRequest(string ProviderName, object[] Data) {
            string sql = "SELECT 1 FROM " + FirstColumnEquals(ProviderName);
            return Data.Count(v => Query(sql, v).Rows.Count > 0);
        }

        public void ActualizarSalidas(string pStCodProg) {
            Run("INSERT INTO salidas VALUES (@p1, @p2, @p3)", this.user, pStCodProg, DateTime.Now);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT) {
            pDataOUT = pArrPrograma.Select(p => Values(Query("SELECT ruta FROM programas WHERE codigo = @p1", p))
                .Select(ruta => ruta + " " + pStParams).FirstOrDefault() ?? "").ToArray<object>();
        }

        public int GenerarRMT(object[] pDataIN) {
            Run("INSERT INTO rmt VALUES (@p1, @p2)", this.user, string.Join("\t", pDataIN));
            return Convert.ToInt32(Query("SELECT COUNT(*) FROM rmt").Rows[0][0]);
        }
    }
}
