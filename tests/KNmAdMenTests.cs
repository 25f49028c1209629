/*
 * Runs the KNmAdMen client against an AppServer hosted in the test process, which the fixture
 * starts once for the test class on a loopback port and closes at the end. All tests share the
 * server's static in-memory SQLite database, so any table or row one test creates stays there for
 * the others. Most tests log in through Connect, prepare data with EjecutarSQL through Sql, then
 * call one client method and check the result against what the server code makes of the input. One
 * test restarts the host and stores the replacement in the fixture, so later tests use the new
 * one.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmAdMenBD;
using Xunit;

/// <summary>
/// Gets a free port by binding a loopback listener to port 0, reading the port the system picked
/// and releasing it before the host opens there.
/// </summary>
public class AppServerFixture : IDisposable {
    public readonly int Port;
    /// <summary>
    /// Writable because the reconnection test closes this host and stores its restarted
    /// replacement, which Dispose then closes.
    /// </summary>
    public ServiceHost Host;

    public AppServerFixture() {
        System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        this.Port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        this.Host = AppServer.AppServer.Start(this.Port);
    }

    public void Dispose() {
        this.Host.Close();
    }
}

public class KNmAdMenTests : IClassFixture<AppServerFixture> {
    private readonly AppServerFixture server;

    public KNmAdMenTests(AppServerFixture server) {
        this.server = server;
    }

    /// <summary>
    /// Fails the test unless ProgramLogin returns 0; the user name is what the server keeps for the
    /// session and later puts first in Generic's output and in the usuario columns.
    /// </summary>
    private KNmAdMen Connect(string user = "ana") {
        KNmAdMen client = new KNmAdMen();
        client.Set_Appserver("localhost", this.server.Port.ToString());
        object dataOut;
        string error;
        Assert.Equal(0, client.ProgramLogin(new object[] { user, "clave" }, out dataOut, out error));
        return client;
    }

    private static object[] Sql(IKNmAdMen client, params object[] dataIn) {
        object dataOut;
        string error;
        Assert.Equal(0, client.EjecutarSQL(dataIn, out dataOut, out error));
        return (object[])dataOut;
    }

    [Fact]
    public void LoginKeepsTheUserAndARefusalBringsItsErrorText() {
        IKNmAdMen client = new KNmAdMen();
        client.Set_Appserver("localhost", this.server.Port.ToString());
        object dataOut;
        string error;
        // An empty user name is refused with code 1 and the server's message; a named user gets
        // code 0 and its own name as the only output value.
        Assert.Equal(1, client.ProgramLogin(new object[] { "", "clave" }, out dataOut, out error));
        Assert.Equal("Debe indicar el usuario", error);
        Assert.Equal(0, client.ProgramLogin(new object[] { "ana", "clave" }, out dataOut, out error));
        Assert.Equal(new object[] { "ana" }, dataOut);
    }

    [Fact]
    public void ProviderReadsRecordsParamsRowsNamesAndRequests() {
        KNmAdMen client = Connect();
        // Nothing drops tables from the shared database, so each test uses its own table names;
        // repeating one would make CREATE TABLE fail.
        Sql(client, "CREATE TABLE clientes (codigo, nombre)");
        Sql(client, "INSERT INTO clientes VALUES (1, 'uno'), (2, 'dos'), (3, 'tres')");
        object parameters = DBNull.Value, owner = null;
        int recsOut;
        // Count 2 makes the server remove rows from the end until two remain, so the third
        // inserted row, tres, is expected to be missing; the ref parameters are expected back as
        // an empty string.
        string packet = (string)client.AS_GetRecords("clientes", 2, out recsOut, 0, null, ref parameters, ref owner);
        Assert.Equal(2, recsOut);
        Assert.Contains("dos", packet);
        Assert.DoesNotContain("tres", packet);
        Assert.Equal("", parameters);
        parameters = new object[] { 1, 3 };
        // Count -1 skips the trimming, since the loop needs Count >= 0; the two array items bind
        // to @p1 and @p2, selecting codes 1 and 3.
        packet = (string)client.AS_GetRecords("clientes", -1, out recsOut, 0, "SELECT * FROM clientes WHERE codigo IN (@p1, @p2)", ref parameters, ref owner);
        Assert.Equal(2, recsOut);
        Assert.Contains("tres", packet);
        parameters = "dos";
        client.AS_GetRecords("clientes", -1, out recsOut, 0, "SELECT * FROM clientes WHERE nombre = @p1", ref parameters, ref owner);
        Assert.Equal(1, recsOut);
        Assert.Equal("", parameters);
        Assert.Equal("codigo\nnombre", client.AS_GetParams("clientes", ref owner));
        // The row value is compared with the first column, codigo, so 2 selects only the dos row.
        packet = (string)client.AS_RowRequest("clientes", 2, 0, ref owner);
        Assert.Contains("dos", packet);
        Assert.DoesNotContain("uno", packet);
        Assert.Contains("clientes", ((string)client.AS_GetProviderNames()).Split('\n'));
        // A value counts when some row holds it in the first column: 1 and 3 match and 9 does not,
        // giving 2; a DBNull argument is expected to count nothing.
        Assert.Equal(2, client.AS_DataRequest("clientes", new object[] { 1, 3, 9 }));
        Assert.Equal(0, client.AS_DataRequest("clientes", DBNull.Value));
    }

    [Fact]
    public void ProviderAppliesADeltaAndExecutesACommand() {
        KNmAdMen client = Connect();
        Sql(client, "CREATE TABLE origen (codigo, nombre)");
        Sql(client, "CREATE TABLE destino (codigo, nombre)");
        Sql(client, "INSERT INTO origen VALUES (1, 'uno'), (2, 'dos')");
        object parameters = DBNull.Value, owner = null;
        int count;
        // The packet is XML with its schema, which AS_ApplyUpdates reads back as the delta and
        // inserts row by row into destino under the delta's column names.
        object delta = client.AS_GetRecords("origen", -1, out count, 0, "", ref parameters, ref owner);
        // The server returns null and counts only failed inserts; the test expects DBNull.Value
        // and no errors.
        Assert.Equal(DBNull.Value, client.AS_ApplyUpdates("destino", delta, 0, out count, ref owner));
        Assert.Equal(0, count);
        // The reader gives the integer codes back as long, hence 1L and 2L.
        Assert.Equal(new object[] { 1L, "uno", 2L, "dos" }, Sql(client, "SELECT * FROM destino ORDER BY codigo"));
        parameters = "cambiado";
        // A non-array parameter is wrapped as the only value, @p1, and OwnerData receives the
        // number of changed rows, 2.
        client.AS_Execute("destino", "UPDATE destino SET nombre = @p1", ref parameters, ref owner);
        Assert.Equal(2, owner);
        Assert.Equal(new object[] { "cambiado", "cambiado" }, Sql(client, "SELECT nombre FROM destino"));
    }

    [Fact]
    public void EjecutarSQLRunsWithValuesAndBringsTheDatabaseMessage() {
        IKNmAdMen client = Connect();
        Sql(client, "CREATE TABLE monedas (codigo, nombre)");
        Sql(client, "INSERT INTO monedas VALUES (@p1, @p2), (@p3, @p4)", "COP", "peso", "USD", "dolar");
        Assert.Equal(new object[] { "COP", "peso", "USD", "dolar" }, Sql(client, "SELECT * FROM monedas ORDER BY codigo"));
        object dataOut;
        string error;
        // A statement SQLite cannot parse raises a SqliteException, which EjecutarSQL turns into
        // code 1 with the database message.
        Assert.Equal(1, client.EjecutarSQL(new object[] { "SELEC 1" }, out dataOut, out error));
        Assert.Contains("syntax error", error);
    }

    [Fact]
    public void GenericCarriesTheSessionAndTheValues() {
        IKNmAdMen client = Connect("luis");
        client.AsignaEmpresa(new object[] { "E01" });
        object dataOut;
        // The server puts the session user and the company set by AsignaEmpresa ahead of the input
        // and returns the input's length.
        Assert.Equal(2, client.Generic(new object[] { "a", 5 }, out dataOut));
        Assert.Equal(new object[] { "luis", "E01", "a", 5 }, dataOut);
        // A DBNull input is expected to arrive as one empty string, hence length 1.
        Assert.Equal(1, client.Generic(DBNull.Value, out dataOut));
        Assert.Equal(new object[] { "luis", "E01", "" }, dataOut);
    }

    [Fact]
    public void BuscarFechaServidorGivesTheServerClock() {
        IKNmAdMen client = Connect();
        // Server and test share one process and clock, so a minute either side is ample margin.
        Assert.InRange(client.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void ActualizarSalidasRecordsTheUsersExit() {
        IKNmAdMen client = Connect("marta");
        client.ActualizarSalidas("NOMINA");
        Assert.Equal(new object[] { "marta" }, Sql(client, "SELECT usuario FROM salidas WHERE programa = 'NOMINA'"));
    }

    [Fact]
    public void BuscarPathProgramaArregloFindsEachProgram() {
        IKNmAdMen client = Connect();
        Sql(client, "INSERT INTO programas VALUES ('P1', 'C:\\p1.exe'), ('P2', 'C:\\p2.exe')");
        object dataOut;
        client.BuscarPathProgramaArreglo(new object[] { "P2", "P9", "P1" }, "-x", "A", "ana", out dataOut);
        // Results keep input order; the unknown P9 gives an empty string and each found path gets
        // a space and the parameters appended.
        Assert.Equal(new object[] { "C:\\p2.exe -x", "", "C:\\p1.exe -x" }, dataOut);
    }

    [Fact]
    public void GenerarRMTAddsARecord() {
        IKNmAdMen client = Connect("rosa");
        // GenerarRMT returns the count of all rmt rows, not just this user's, so two calls are
        // compared instead of a fixed number; values are joined with tabs.
        int before = client.GenerarRMT(new object[] { "R1", 10 });
        Assert.Equal(before + 1, client.GenerarRMT(new object[] { "R2", 20 }));
        Assert.Equal(new object[] { "R1\t10", "R2\t20" }, Sql(client, "SELECT datos FROM rmt WHERE usuario = 'rosa'"));
    }

    [Fact]
    public void ADroppedConnectionIsReopenedWithTheLoginRepeated() {
        KNmAdMen client = Connect("pedro");
        Sql(client, "CREATE TABLE pagos (valor)");
        Sql(client, "INSERT INTO pagos VALUES (1)");
        object parameters = DBNull.Value, owner = null, dataOut;
        string error;
        int count;
        object delta = client.AS_GetRecords("pagos", -1, out count, 0, "", ref parameters, ref owner);
        // The new host shares the static database, so pagos and its row survive the restart.
        Action drop = () => {
            this.server.Host.Close();
            this.server.Host = AppServer.AppServer.Start(this.server.Port);
        };
        drop();
        // A new session starts with an empty user, so pedro first in Generic's output shows the
        // login was sent again.
        client.AS_GetRecords("pagos", -1, out count, 0, "", ref parameters, ref owner);
        Assert.Equal(1, count);
        client.Generic(new object[0], out dataOut);
        Assert.Equal("pedro", ((object[])dataOut)[0]);
        // Mono reports the drop as a TimeoutException, as it does a reply that never came:
        // a change that may have been applied is not sent again, and the next call runs on the new session.
        drop();
        Assert.Throws<COMException>(() => client.AS_ApplyUpdates("pagos", delta, 0, out count, ref owner));
        drop();
        Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "INSERT INTO pagos VALUES (2)" }, out dataOut, out error));
        // Only the first value remains, so neither the delta nor the INSERT was applied on the new
        // session.
        Assert.Equal(new object[] { 1L }, Sql(client, "SELECT valor FROM pagos"));
    }

    [Fact]
    public void AServerFaultReachesTheCallerWithItsMessage() {
        Midas.IAppServer client = Connect();
        object parameters = DBNull.Value, owner = null;
        int recsOut;
        // IncludeExceptionDetailInFaults on the server lets the SQLite message travel in the
        // fault, and the client is expected to raise it as a COMException carrying that text.
        COMException ex = Assert.Throws<COMException>(() => client.AS_GetRecords("no_existe", -1, out recsOut, 0, "", ref parameters, ref owner));
        Assert.Contains("no such table", ex.Message);
    }

    [Fact]
    public void DisposeReleasesTheConnection() {
        KNmAdMen client = Connect();
        client.Dispose();
        // After Dispose a call is expected to fail with a COMException naming
        // ObjectDisposedException.
        COMException ex = Assert.Throws<COMException>(() => client.BuscarFechaServidor());
        Assert.Contains("ObjectDisposedException", ex.Message);
    }
}
