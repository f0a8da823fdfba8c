// Stand-in for Microsoft SQL Server: a small TDS 7.4 server that answers the requests Mono's
// System.Data.SqlClient sends (PRELOGIN, LOGIN7, RPC, transaction manager) and runs each stored
// procedure from db/procs/NAME.sql on a SQLite file. See README.md.
// Usage: SqlServer PORT DBFILE DBFOLDER
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Program
{
    static string dbFile, dbDir;

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        dbFile = Path.GetFullPath(args[1]);
        dbDir = Path.GetFullPath(args[2]);
        if (!File.Exists(dbFile))
        {
            using var c = Open();
            using var cmd = c.CreateCommand();
            cmd.CommandText = "PRAGMA journal_mode=WAL;" + File.ReadAllText(Path.Combine(dbDir, "schema.sql"));
            cmd.ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }

    public static SqliteConnection Open()
    {
        var c = new SqliteConnection("Data Source=" + dbFile + ";Default Timeout=30");
        c.Open();
        return c;
    }

    public static string ProcDir => Path.Combine(dbDir, "procs");
}

class Param
{
    public string Name;
    public byte Status;
    public byte[] TypeInfo;
    public byte Type;
    public int MaxLen;
    public object Value;
}

class Session
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly TcpClient client;
    readonly NetworkStream net;
    SqliteConnection db;
    SqliteTransaction tx;
    long txId;

    public Session(TcpClient c) { client = c; net = c.GetStream(); }

    public void Run()
    {
        try
        {
            db = Program.Open();
            while (true)
            {
                var (type, reset, body) = ReadMessage();
                if (body == null) break;
                if (reset && tx != null) { tx.Rollback(); tx = null; }
                switch (type)
                {
                    case 0x12: Send(PreloginReply()); break;
                    // Any LOGIN7 is accepted without reading the user name or password. SQL Server
                    // checks the credentials and refuses a bad login with error 18456.
                    case 0x10: Send(LoginReply()); break;
                    case 0x03: Send(Rpc(body)); break;
                    case 0x0E: Send(Transaction(body)); break;
                    case 0x06: Send(Done(0xFD, 0x20, 0, 0)); break;
                    // A SQL batch (packet type 1) and any other unhandled request get an empty
                    // DONE here, and the batch text is never run. SQL Server executes the batch
                    // and returns its results.
                    default: Send(Done(0xFD, 0, 0, 0)); break;
                }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally
        {
            tx?.Dispose();
            db?.Dispose();
            client.Close();
        }
    }

    (byte, bool, byte[]) ReadMessage()
    {
        var ms = new MemoryStream();
        byte type = 0; bool reset = false, first = true;
        while (true)
        {
            var h = ReadExact(8);
            if (h == null) return (0, false, null);
            if (first) { type = h[0]; reset = (h[1] & 0x08) != 0; first = false; }
            int len = (h[2] << 8) | h[3];
            var b = ReadExact(len - 8);
            if (b == null) return (0, false, null);
            ms.Write(b);
            if ((h[1] & 0x01) != 0) return (type, reset, ms.ToArray());
        }
    }

    byte[] ReadExact(int n)
    {
        var b = new byte[n];
        int off = 0;
        while (off < n)
        {
            int r = net.Read(b, off, n - off);
            if (r <= 0) return null;
            off += r;
        }
        return b;
    }

    void Send(byte[] data)
    {
        int off = 0; byte id = 1;
        do
        {
            int chunk = Math.Min(PacketSize - 8, data.Length - off);
            bool last = off + chunk >= data.Length;
            var p = new byte[chunk + 8];
            p[0] = 0x04; p[1] = (byte)(last ? 1 : 0);
            p[2] = (byte)((chunk + 8) >> 8); p[3] = (byte)(chunk + 8); p[6] = id++;
            Array.Copy(data, off, p, 8, chunk);
            net.Write(p);
            off += chunk;
        } while (off < data.Length);
    }

    static byte[] PreloginReply()
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, terminator
        byte[][] opts = { new byte[] { 14, 0, 0x0F, 0xA0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        var w = new MemoryStream();
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.WriteByte((byte)i); w.WriteByte((byte)(off >> 8)); w.WriteByte((byte)off);
            w.WriteByte(0); w.WriteByte((byte)opts[i].Length);
            off += opts[i].Length;
        }
        w.WriteByte(0xFF);
        foreach (var o in opts) w.Write(o);
        return w.ToArray();
    }

    static byte[] LoginReply()
    {
        var w = new Writer();
        w.EnvChange(1, BVarChar("portal"), BVarChar("master"));
        w.EnvChange(7, BVarByte(Collation), new byte[] { 0 });
        var ack = new Writer();
        ack.Byte(1); ack.Bytes(0x74, 0x00, 0x00, 0x04); ack.Raw(BVarChar("Microsoft SQL Server")); ack.Bytes(14, 0, 0x0F, 0xA0);
        w.Byte(0xAD); w.UShort(ack.Length); w.Raw(ack.ToArray());
        w.EnvChange(4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
        w.Raw(Done(0xFD, 0, 0, 0));
        return w.ToArray();
    }

    byte[] Transaction(byte[] body)
    {
        var r = new Reader(body);
        r.Skip((int)r.UInt() - 4);
        int request = r.UShort();
        var w = new Writer();
        var id = BitConverter.GetBytes(txId);
        if (request == 5)
        {
            tx?.Rollback();
            tx = db.BeginTransaction();
            id = BitConverter.GetBytes(++txId);
            w.EnvChange(8, BVarByte(id), new byte[] { 0 });
        }
        else if (request == 7 || request == 8)
        {
            if (tx != null) { if (request == 7) tx.Commit(); else tx.Rollback(); tx.Dispose(); tx = null; }
            w.EnvChange((byte)(request == 7 ? 9 : 10), new byte[] { 0 }, BVarByte(id));
        }
        w.Raw(Done(0xFD, 0, 0, 0));
        return w.ToArray();
    }

    byte[] Rpc(byte[] body)
    {
        var r = new Reader(body);
        r.Skip((int)r.UInt() - 4);
        int nameLen = r.UShort();
        // A procedure sent by number becomes the name "sp_" plus that number and is looked up as a
        // file like any other, so 10 gives sp_10.sql. SQL Server instead runs its built-in
        // procedure with that id, such as sp_executesql for 10.
        string proc = nameLen == 0xFFFF ? "sp_" + r.UShort() : r.Unicode(nameLen);
        r.UShort();
        var ps = new List<Param>();
        while (!r.End)
        {
            var p = new Param { Name = r.Unicode(r.Byte()), Status = r.Byte() };
            int start = r.Pos;
            p.Type = r.Byte();
            p.Value = ReadParamValue(r, p, start);
            ps.Add(p);
        }
        // Schema and brackets are dropped, so "dbo.[rptGRTrack_DocketNoWise]" is looked up as
        // rptGRTrack_DocketNoWise.sql in the procs folder.
        proc = proc.Split('.').Last().Trim('[', ']');
        var w = new Writer();
        string file = Path.Combine(Program.ProcDir, proc + ".sql");
        if (!File.Exists(file))
        {
            w.Error(2812, "Could not find stored procedure '" + proc + "'.", proc);
            w.Raw(Done(0xFE, 0x02, 0xE0, 0));
            return w.ToArray();
        }
        try
        {
            var outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            string sql = File.ReadAllText(file);
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Transaction = tx;
                // Every @name in the SQL text is bound, and a name the client did not send is
                // bound as NULL. SQL Server instead fails with error 201 when a parameter without
                // a default is not supplied.
                foreach (var name in Regex.Matches(sql, @"@\w+").Select(m => m.Value).Distinct())
                {
                    var p = ps.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                    cmd.Parameters.AddWithValue(name, ToSqlite(p?.Value));
                }
                using var rd = cmd.ExecuteReader();
                do
                {
                    if (rd.FieldCount == 0) continue;
                    var names = Enumerable.Range(0, rd.FieldCount).Select(rd.GetName).ToArray();
                    var rows = new List<object[]>();
                    while (rd.Read())
                    {
                        var row = new object[rd.FieldCount];
                        rd.GetValues(row);
                        rows.Add(row);
                    }
                    // A result set whose columns all start with @ is not sent to the client. Its
                    // first row supplies the output parameter values, matched by name without
                    // regard to case.
                    if (names.All(n => n.StartsWith("@")))
                    {
                        if (rows.Count > 0)
                            for (int i = 0; i < names.Length; i++) outputs[names[i]] = rows[0][i];
                        continue;
                    }
                    var decl = Enumerable.Range(0, rd.FieldCount).Select(i => { try { return rd.GetDataTypeName(i); } catch { return ""; } }).ToArray();
                    w.ResultSet(names, decl, rows);
                } while (rd.NextResult());
            }
            ushort ordinal = 0;
            foreach (var p in ps)
            {
                if ((p.Status & 1) != 0)
                {
                    outputs.TryGetValue(p.Name, out var v);
                    w.ReturnValue(ordinal, p, v);
                }
                ordinal++;
            }
            // The return status always carries 0 here, whatever the procedure does. SQL Server
            // sends the value of the procedure's RETURN statement.
            w.Byte(0x79); w.Int(0);
            w.Raw(Done(0xFE, 0, 0xE0, 0));
        }
        catch (SqliteException e)
        {
            w = new Writer();
            // Every SQLite failure is reported as error 50000 with severity 16 and SQLite's own
            // message. SQL Server reports the specific error number.
            w.Error(50000, e.Message, proc);
            w.Raw(Done(0xFE, 0x02, 0xE0, 0));
        }
        return w.ToArray();
    }

    static object ToSqlite(object v)
    {
        switch (v)
        {
            case null: return DBNull.Value;
            case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss");
            case bool b: return b ? 1 : 0;
            case decimal m: return (double)m;
            default: return v;
        }
    }

    static object ReadParamValue(Reader r, Param p, int start)
    {
        switch (p.Type)
        {
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
            {
                p.MaxLen = r.UShort();
                bool text = p.Type != 0xA5 && p.Type != 0xAD;
                if (text) r.Skip(5);
                p.TypeInfo = r.Slice(start, r.Pos);
                byte[] data;
                if (p.MaxLen == 0xFFFF)
                {
                    ulong total = r.ULong();
                    if (total == ulong.MaxValue) return null;
                    var ms = new MemoryStream();
                    for (uint n; (n = r.UInt()) != 0;) ms.Write(r.Take((int)n));
                    data = ms.ToArray();
                }
                else
                {
                    int n = r.UShort();
                    if (n == 0xFFFF) return null;
                    data = r.Take(n);
                }
                if (!text) return data;
                return p.Type == 0xE7 || p.Type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
            }
            case 0x6A: case 0x6C:
            {
                r.Skip(3);
                p.TypeInfo = r.Slice(start, r.Pos);
                int n = r.Byte();
                if (n == 0) return null;
                byte scale = p.TypeInfo[3];
                bool positive = r.Byte() == 1;
                var mag = new byte[16];
                Array.Copy(r.Take(n - 1), mag, Math.Min(n - 1, 16));
                return new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), !positive, scale);
            }
            default:
            {
                // fixed-length nullable types: INTN, FLTN, BITN, DATETIMN, MONEYN, GUID
                p.MaxLen = r.Byte();
                p.TypeInfo = r.Slice(start, r.Pos);
                int n = r.Byte();
                if (n == 0) return null;
                var b = r.Take(n);
                switch (p.Type)
                {
                    case 0x26: return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b) : n == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b);
                    case 0x6D: return n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                    case 0x68: return b[0] != 0;
                    case 0x6F:
                        if (n == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2));
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                    case 0x24: return new Guid(b).ToString();
                    default: return BitConverter.ToInt64(b.Concat(new byte[8]).Take(8).ToArray()) / 10000.0;
                }
            }
        }
    }

    public static byte[] BVarChar(string s) { var b = Encoding.Unicode.GetBytes(s); return new[] { (byte)s.Length }.Concat(b).ToArray(); }
    static byte[] BVarByte(byte[] b) => new[] { (byte)b.Length }.Concat(b).ToArray();

    public static byte[] Done(byte token, ushort status, ushort cmd, long rows)
    {
        var w = new Writer();
        w.Byte(token); w.UShort(status); w.UShort(cmd); w.Raw(BitConverter.GetBytes(rows));
        return w.ToArray();
    }

    class Writer
    {
        readonly MemoryStream ms = new MemoryStream();
        public int Length => (int)ms.Length;
        public byte[] ToArray() => ms.ToArray();
        public void Byte(byte b) => ms.WriteByte(b);
        public void Bytes(params byte[] b) => ms.Write(b);
        public void Raw(byte[] b) => ms.Write(b);
        public void UShort(int v) => ms.Write(BitConverter.GetBytes((ushort)v));
        public void Int(int v) => ms.Write(BitConverter.GetBytes(v));

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort(1 + newValue.Length + oldValue.Length); Byte(type); Raw(newValue); Raw(oldValue);
        }

        public void Error(int number, string message, string proc)
        {
            var e = new Writer();
            e.Int(number); e.Byte(1); e.Byte(16);
            e.UShort(message.Length); e.Raw(Encoding.Unicode.GetBytes(message));
            e.Raw(BVarChar("localhost")); e.Raw(BVarChar(proc)); e.Int(1);
            Byte(0xAA); UShort(e.Length); Raw(e.ToArray());
        }

        // column kinds: 'L' bigint, 'F' float, 'B' bit, 'D' datetime, 'X' varbinary, 'S' nvarchar, 'M' nvarchar(max)
        static char Kind(string decl, List<object[]> rows, int i)
        {
            decl = (decl ?? "").ToUpperInvariant();
            // Any type name containing INT is sent as bigint, and DECIMAL, NUMERIC or MONEY as
            // float, so clients receive long and double. SQL Server keeps each column's declared
            // type, precision and scale.
            if (decl.Contains("INT")) return 'L';
            if (decl.Contains("REAL") || decl.Contains("FLOA") || decl.Contains("DOUB") || decl.Contains("DECIMAL") || decl.Contains("NUMERIC") || decl.Contains("MONEY")) return 'F';
            if (decl == "BIT") return 'B';
            if (decl.StartsWith("DATE")) return 'D';
            var v = rows.Select(r => r[i]).FirstOrDefault(x => x != null && x != DBNull.Value);
            if (decl == "" && v is long) return 'L';
            if (decl == "" && v is double) return 'F';
            if (decl == "" && v is byte[]) return 'X';
            return rows.Any(r => r[i] is string s && s.Length > 4000) ? 'M' : 'S';
        }

        void TypeInfo(char k)
        {
            switch (k)
            {
                case 'L': Bytes(0x26, 8); break;
                case 'F': Bytes(0x6D, 8); break;
                case 'B': Bytes(0x68, 1); break;
                case 'D': Bytes(0x6F, 8); break;
                case 'X': Byte(0xA5); UShort(8000); break;
                case 'S': Byte(0xE7); UShort(8000); Raw(Collation); break;
                default: Byte(0xE7); UShort(0xFFFF); Raw(Collation); break;
            }
        }

        void Value(char k, object v)
        {
            bool isNull = v == null || v == DBNull.Value;
            switch (k)
            {
                case 'L':
                    if (isNull || !long.TryParse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), out long l)) { Byte(0); break; }
                    Byte(8); Raw(BitConverter.GetBytes(l)); break;
                case 'F':
                    if (isNull) { Byte(0); break; }
                    Byte(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture))); break;
                case 'B':
                    if (isNull) { Byte(0); break; }
                    Byte(1); Byte((byte)(Convert.ToInt64(v) != 0 ? 1 : 0)); break;
                case 'D':
                    if (isNull || !DateTime.TryParse(Convert.ToString(v), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d)) { Byte(0); break; }
                    Byte(8); Int((d.Date - new DateTime(1900, 1, 1)).Days); Int((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3)); break;
                case 'X':
                    if (isNull) { UShort(0xFFFF); break; }
                    UShort(((byte[])v).Length); Raw((byte[])v); break;
                case 'S':
                {
                    if (isNull) { UShort(0xFFFF); break; }
                    var b = Encoding.Unicode.GetBytes(Text(v)); UShort(b.Length); Raw(b); break;
                }
                default:
                {
                    if (isNull) { Raw(BitConverter.GetBytes(ulong.MaxValue)); break; }
                    var b = Encoding.Unicode.GetBytes(Text(v));
                    Raw(BitConverter.GetBytes((ulong)b.Length));
                    if (b.Length > 0) { Raw(BitConverter.GetBytes(b.Length)); Raw(b); }
                    Int(0); break;
                }
            }
        }

        static string Text(object v) => v is double f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);

        public void ResultSet(string[] names, string[] decl, List<object[]> rows)
        {
            var kinds = names.Select((_, i) => Kind(decl[i], rows, i)).ToArray();
            Byte(0x81); UShort(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                Int(0); UShort(0x0009); TypeInfo(kinds[i]); Raw(BVarChar(names[i]));
            }
            foreach (var row in rows)
            {
                Byte(0xD1);
                for (int i = 0; i < row.Length; i++) Value(kinds[i], row[i]);
            }
            Raw(Done(0xFF, 0x11, 0xC1, rows.Count));
        }

        public void ReturnValue(ushort ordinal, Param p, object v)
        {
            Byte(0xAC); UShort(ordinal); Raw(BVarChar(p.Name)); Byte(1); Int(0); UShort(0x0009); Raw(p.TypeInfo);
            bool isNull = v == null || v == DBNull.Value;
            switch (p.Type)
            {
                case 0xE7: case 0xA7: case 0xEF: case 0xAF:
                {
                    if (isNull) { if (p.MaxLen == 0xFFFF) Raw(BitConverter.GetBytes(ulong.MaxValue)); else UShort(0xFFFF); break; }
                    var s = Text(v);
                    var b = p.Type == 0xE7 || p.Type == 0xEF ? Encoding.Unicode.GetBytes(s) : Encoding.Latin1.GetBytes(s);
                    if (p.MaxLen != 0xFFFF && b.Length > p.MaxLen) b = b.Take(p.MaxLen).ToArray();
                    if (p.MaxLen == 0xFFFF) { Raw(BitConverter.GetBytes((ulong)b.Length)); if (b.Length > 0) { Int(b.Length); Raw(b); } Int(0); }
                    else { UShort(b.Length); Raw(b); }
                    break;
                }
                case 0x26:
                    if (isNull) { Byte(0); break; }
                    long l = Convert.ToInt64(v);
                    Byte((byte)p.MaxLen);
                    Raw(BitConverter.GetBytes(l).Take(p.MaxLen).ToArray()); break;
                case 0x6D: Value('F', v); break;
                case 0x68: Value('B', v); break;
                case 0x6F: Value('D', v); break;
                // Output parameters of other types, such as decimal or uniqueidentifier, always
                // come back as null here, whatever the procedure set. SQL Server returns the value
                // that was set.
                default: Byte(0); break;
            }
        }
    }

    class Reader
    {
        readonly byte[] b;
        public int Pos;
        public Reader(byte[] data) { b = data; }
        public bool End => Pos >= b.Length || b[Pos] == 0xFF || b[Pos] == 0x80;
        public byte Byte() => b[Pos++];
        public ushort UShort() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
        public uint UInt() { var v = BitConverter.ToUInt32(b, Pos); Pos += 4; return v; }
        public ulong ULong() { var v = BitConverter.ToUInt64(b, Pos); Pos += 8; return v; }
        public void Skip(int n) => Pos += n;
        public byte[] Take(int n) { var r = new byte[n]; Array.Copy(b, Pos, r, 0, n); Pos += n; return r; }
        public byte[] Slice(int from, int to) { var r = new byte[to - from]; Array.Copy(b, from, r, 0, to - from); return r; }
        public string Unicode(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
    }
}
