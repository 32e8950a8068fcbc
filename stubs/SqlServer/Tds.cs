// Stand-in for Microsoft SQL Server (a server that can't be had here): the TDS 7.4 side.
// Listens on 127.0.0.1, one thread per client, and answers what System.Data.SqlClient sends:
// PRELOGIN (no encryption, no MARS), LOGIN7 (any SQL login), SQL batches, RPC sp_executesql,
// transaction-manager requests and attentions. The statements themselves go to Session (Executor.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 1433;
            string db = "data/multimarker.db";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--db" && i + 1 < args.Length) db = args[++i];
                else { Console.Error.WriteLine("usage: SqlServer.exe [--port N] [--db PATH]"); return 2; }
            }
            db = Path.GetFullPath(db);
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            Session.Init(db);
            // The listener is bound to the loopback address only, so no other machine can connect;
            // SQL Server can accept TCP connections on every interface.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in: 127.0.0.1,{0}  database {1}", port, db);
            int spid = 51;
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                var conn = new TdsConnection(c, spid++);
                new Thread(conn.Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>A column of a result set: Kind i=int l=bigint b=bit f=float m=decimal d=datetime s=nvarchar x=varbinary.</summary>
    public sealed class Col
    {
        public string Name;
        public char Kind;
        public int Len;          // characters (s) or bytes (x); -1 = max
        public byte Prec, Scale; // m
    }

    public sealed class ResultSet
    {
        public List<Col> Cols = new List<Col>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>Where a statement's outcome goes (a TDS token stream).</summary>
    public interface ISink
    {
        void Rows(ResultSet rs);
        void Count(long n, ushort curCmd);
        void Error(int number, byte cls, string msg);
        void TranEnv(byte type, long newId, long oldId);
    }

    /// <summary>Little-endian token writer.</summary>
    public sealed class TdsOut : ISink
    {
        public readonly MemoryStream M = new MemoryStream();
        public bool InProc, NoCount, Failed;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
        public static readonly byte[] Collation = { 0x11, 0x04, 0xD0, 0x00, 0x00 }; // Japanese_CI_AS, code page 932

        public void U8(int v) { M.WriteByte((byte)v); }
        public void U16(int v) { M.WriteByte((byte)v); M.WriteByte((byte)(v >> 8)); }
        public void U32(uint v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
        public void I32(int v) { U32((uint)v); }
        public void U64(ulong v) { U32((uint)v); U32((uint)(v >> 32)); }
        public void Bytes(byte[] b) { M.Write(b, 0, b.Length); }
        public void BVarChar(string s) { if (s.Length > 255) s = s.Substring(0, 255); U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { if (s.Length > 32000) s = s.Substring(0, 32000); U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Done(int status, ushort cmd, long count)
        {
            U8(InProc ? 0xFF : 0xFD); U16(status); U16(cmd); U64((ulong)count);
        }

        public void EnvString(byte type, string nv, string ov)
        {
            int len = 1 + 1 + nv.Length * 2 + 1 + ov.Length * 2;
            U8(0xE3); U16(len); U8(type); BVarChar(nv); BVarChar(ov);
        }

        public void TranEnv(byte type, long newId, long oldId)
        {
            int nl = newId != 0 ? 8 : 0, ol = oldId != 0 ? 8 : 0;
            U8(0xE3); U16(1 + 1 + nl + 1 + ol); U8(type);
            U8(nl); if (nl > 0) U64((ulong)newId);
            U8(ol); if (ol > 0) U64((ulong)oldId);
        }

        void Message(int token, int number, byte cls, string msg)
        {
            if (msg.Length > 32000) msg = msg.Substring(0, 32000);
            string server = "localhost";
            int len = 4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4;
            U8(token); U16(len); I32(number); U8(1); U8(cls); UsVarChar(msg); BVarChar(server); BVarChar(""); I32(1);
        }

        public void Error(int number, byte cls, string msg) { Message(0xAA, number, cls, msg); Done(0x2 | 0x1, 0, 0); Failed = true; }

        public void Count(long n, ushort curCmd)
        {
            if (NoCount) Done(0x1, curCmd, 0); else Done(0x1 | 0x10, curCmd, n);
        }

        // ---- result sets ----
        public void Rows(ResultSet rs)
        {
            U8(0x81); U16(rs.Cols.Count);
            foreach (Col c in rs.Cols)
            {
                U32(0); U16(0x0001 | 0x0008);
                switch (c.Kind)
                {
                    case 'i': U8(0x26); U8(4); break;
                    case 'l': U8(0x26); U8(8); break;
                    case 'b': U8(0x68); U8(1); break;
                    case 'f': U8(0x6D); U8(8); break;
                    // A decimal column always announces the 17-byte maximum length whatever its
                    // precision, and Decimal writes all 17 bytes. SQL Server sends 5, 9, 13 or 17
                    // bytes depending on the precision.
                    case 'm': U8(0x6A); U8(17); U8(c.Prec); U8(c.Scale); break;
                    case 'd': U8(0x6F); U8(8); break;
                    case 'x': U8(0xA5); U16(c.Len < 0 || c.Len > 8000 ? 0xFFFF : c.Len); break;
                    default: U8(0xE7); U16(c.Len < 0 || c.Len > 4000 ? 0xFFFF : c.Len * 2); Bytes(Collation); break;
                }
                BVarChar(c.Name ?? "");
            }
            foreach (object[] row in rs.Rows)
            {
                U8(0xD1);
                for (int i = 0; i < rs.Cols.Count; i++) Value(rs.Cols[i], row[i]);
            }
            if (NoCount) Done(0x1, CmdSelect, 0); else Done(0x1 | 0x10, CmdSelect, rs.Rows.Count);
        }

        void Value(Col c, object v)
        {
            bool plp = (c.Kind == 's' && (c.Len < 0 || c.Len > 4000)) || (c.Kind == 'x' && (c.Len < 0 || c.Len > 8000));
            if (v == null)
            {
                if (plp) U64(ulong.MaxValue);
                else if (c.Kind == 's' || c.Kind == 'x') U16(0xFFFF);
                else U8(0);
                return;
            }
            switch (c.Kind)
            {
                case 'i': U8(4); I32((int)v); return;
                case 'l': U8(8); U64((ulong)(long)v); return;
                case 'b': U8(1); U8((bool)v ? 1 : 0); return;
                case 'f': U8(8); U64((ulong)BitConverter.DoubleToInt64Bits((double)v)); return;
                case 'm': Decimal((decimal)v, c.Scale); return;
                case 'd': DateTimeValue((DateTime)v); return;
            }
            byte[] b = c.Kind == 'x' ? (byte[])v : Encoding.Unicode.GetBytes((string)v);
            if (plp)
            {
                U64((ulong)b.Length);
                if (b.Length > 0) { U32((uint)b.Length); Bytes(b); }
                U32(0);
            }
            else { U16(b.Length); Bytes(b); }
        }

        void Decimal(decimal d, int scale)
        {
            d = Math.Round(d, scale, MidpointRounding.AwayFromZero);
            bool pos = d >= 0;
            decimal u = decimal.Truncate(Math.Abs(d) * Pow10(scale));
            int[] bits = decimal.GetBits(u);
            U8(17); U8(pos ? 1 : 0); I32(bits[0]); I32(bits[1]); I32(bits[2]); I32(0);
        }

        public static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        void DateTimeValue(DateTime t)
        {
            DateTime b = new DateTime(1900, 1, 1);
            // Times before the year 1753 are moved to 1 January 1753 and sent without an error.
            // SQL Server's datetime cannot hold such values, and converting one raises an
            // out-of-range error instead.
            if (t < new DateTime(1753, 1, 1)) t = new DateTime(1753, 1, 1);
            int days = (int)Math.Floor((t.Date - b).TotalDays);
            long ticks = (long)Math.Round(t.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
            if (ticks >= 300L * 86400) { days++; ticks = 0; }
            U8(8); I32(days); U32((uint)ticks);
        }
    }

    /// <summary>One client connection: packets in, token streams out.</summary>
    sealed class TdsConnection
    {
        readonly TcpClient client;
        readonly int spid;
        Stream net;
        int packetSize = 4096;
        Session db;

        public TdsConnection(TcpClient c, int spid) { client = c; this.spid = spid; }

        public void Run()
        {
            try
            {
                client.NoDelay = true;
                net = client.GetStream();
                while (true)
                {
                    int type, status;
                    byte[] msg = ReadMessage(out type, out status);
                    if (msg == null) break;
                    if (db != null && (status & 0x18) != 0) db.Reset((status & 0x10) != 0);
                    switch (type)
                    {
                        case 18: PreLogin(); break;
                        case 16: Login(msg); break;
                        case 1: Batch(msg); break;
                        case 3: Rpc(msg); break;
                        case 14: TransactionManager(msg); break;
                        // An attention is answered with a DONE carrying the attention-acknowledged
                        // bit and nothing else. Each connection reads its next message only after
                        // the previous one has been fully handled, so there is never a running
                        // request to cancel, unlike SQL Server, which stops the current request.
                        case 6: { var o = new TdsOut(); o.Done(0x20, 0, 0); Send(o); break; }
                        default:
                            { var o = new TdsOut(); o.Error(50000, 16, "The SQL Server stand-in does not support TDS message type " + type + "."); Send(o); break; }
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception e) { Console.Error.WriteLine("connection {0}: {1}", spid, e); }
            finally
            {
                try { if (db != null) db.Close(); } catch (Exception e) { Console.Error.WriteLine(e.Message); }
                client.Close();
            }
        }

        byte[] ReadMessage(out int type, out int status)
        {
            var ms = new MemoryStream();
            var h = new byte[8];
            type = 0; status = 0;
            bool first = true;
            while (true)
            {
                if (!ReadFull(h, 8)) return null;
                int len = (h[2] << 8) | h[3];
                if (first) { type = h[0]; status = h[1]; first = false; }
                var body = new byte[Math.Max(0, len - 8)];
                if (!ReadFull(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((h[1] & 1) != 0) return ms.ToArray();
            }
        }

        bool ReadFull(byte[] b, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = net.Read(b, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Send(TdsOut o)
        {
            byte[] data = o.M.ToArray();
            int max = packetSize - 8, pos = 0;
            byte id = 1;
            var buf = new MemoryStream();
            do
            {
                int n = Math.Min(max, data.Length - pos);
                bool last = pos + n >= data.Length;
                buf.WriteByte(4); buf.WriteByte((byte)(last ? 1 : 0));
                buf.WriteByte((byte)((n + 8) >> 8)); buf.WriteByte((byte)(n + 8));
                buf.WriteByte((byte)(spid >> 8)); buf.WriteByte((byte)spid);
                buf.WriteByte(id++); buf.WriteByte(0);
                buf.Write(data, pos, n);
                pos += n;
            } while (pos < data.Length);
            byte[] all = buf.ToArray();
            net.Write(all, 0, all.Length);
            net.Flush();
        }

        /// <summary>
        /// The client's PRELOGIN options are not read. The reply is the same every time, with
        /// encryption not supported and MARS off. SQL Server instead negotiates encryption from
        /// what the client sends, so a client that insists on encryption cannot connect here.
        /// </summary>
        void PreLogin()
        {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS (off), terminator
            var o = new TdsOut();
            byte[][] opts = { new byte[] { 16, 0, 0x0F, 0xA0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            byte[] ids = { 0, 1, 2, 3, 4 };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                o.U8(ids[i]); o.U8(off >> 8); o.U8(off); o.U8(opts[i].Length >> 8); o.U8(opts[i].Length);
                off += opts[i].Length;
            }
            o.U8(0xFF);
            foreach (byte[] b in opts) o.Bytes(b);
            Send(o);
        }

        void Login(byte[] m)
        {
            // Only the requested packet size is read from LOGIN7. User name, password and
            // requested database are ignored, so every login succeeds and lands in multimarker.
            // SQL Server checks the credentials and opens the requested database, answering with
            // error 18456 or 4060 when it cannot.
            int requested = BitConverter.ToInt32(m, 8);
            var o = new TdsOut();
            try
            {
                db = new Session(spid);
            }
            catch (Exception e)
            {
                o.Error(4060, 11, "Cannot open database \"multimarker\": " + e.Message);
                Send(o);
                return;
            }
            o.EnvString(1, "multimarker", "master");
            o.U8(0xE3); o.U16(1 + 1 + 5 + 1); o.U8(7); o.U8(5); o.Bytes(TdsOut.Collation); o.U8(0);
            o.EnvString(2, "us_english", "");
            string prog = "Microsoft SQL Server";
            o.U8(0xAD); o.U16(1 + 4 + 1 + prog.Length * 2 + 4);
            o.U8(1); o.U8(0x74); o.U8(0); o.U8(0); o.U8(4);
            o.BVarChar(prog); o.U8(16); o.U8(0); o.U8(0x0F); o.U8(0xA0);
            int size = requested >= 512 && requested <= 32767 ? requested : 4096;
            o.EnvString(4, size.ToString(), packetSize.ToString());
            o.Done(0, 0, 0);
            Send(o);
            packetSize = size;
        }

        static int SkipAllHeaders(byte[] m)
        {
            if (m.Length < 4) return 0;
            int total = BitConverter.ToInt32(m, 0);
            return total >= 4 && total <= m.Length ? total : 0;
        }

        void Batch(byte[] m)
        {
            int p = SkipAllHeaders(m);
            string sql = Encoding.Unicode.GetString(m, p, m.Length - p);
            var o = new TdsOut();
            Run(o, () => db.ExecuteBatch(sql, null, o));
            o.Done(o.Failed ? 0x2 : 0, 0, 0);
            Send(o);
        }

        void Run(TdsOut o, Action a)
        {
            if (db == null) { o.Error(18456, 14, "Login failed: no LOGIN7 was received."); return; }
            o.NoCount = db.NoCount;
            db.Out = o;
            try { a(); }
            catch (Exception e) { Console.Error.WriteLine(e); o.Error(50000, 16, "SQL Server stand-in internal error: " + e.Message); }
        }

        void Rpc(byte[] m)
        {
            var o = new TdsOut { InProc = true };
            int p = SkipAllHeaders(m);
            try
            {
                while (p < m.Length)
                {
                    string name = null; int procId = 0;
                    int nlen = BitConverter.ToUInt16(m, p); p += 2;
                    if (nlen == 0xFFFF) { procId = BitConverter.ToUInt16(m, p); p += 2; }
                    else { name = Encoding.Unicode.GetString(m, p, nlen * 2); p += nlen * 2; }
                    p += 2; // option flags
                    var prms = new List<Param>();
                    while (p < m.Length && m[p] != 0xFF && m[p] != 0x80)
                    {
                        int pl = m[p++];
                        string pname = Encoding.Unicode.GetString(m, p, pl * 2); p += pl * 2;
                        p++; // status flags
                        prms.Add(RpcValue.Read(m, ref p, pname));
                    }
                    if (p < m.Length) p++;
                    string proc = name ?? (procId == 10 ? "sp_executesql" : procId == 13 ? "sp_prepexec" : "#" + procId);
                    Run(o, () => db.ExecuteRpc(proc, prms, o));
                    if (o.Failed) break;
                }
            }
            catch (Exception e) when (!(e is IOException))
            {
                o.Error(8016, 16, "The SQL Server stand-in could not read the RPC request: " + e.Message);
            }
            o.U8(0x79); o.I32(o.Failed ? -6 : 0);
            o.InProc = false;
            o.U8(0xFE); o.U16(o.Failed ? 0x2 : 0); o.U16(0xE0); o.U64(0);
            Send(o);
        }

        void TransactionManager(byte[] m)
        {
            int p = SkipAllHeaders(m);
            int req = BitConverter.ToUInt16(m, p); p += 2;
            var o = new TdsOut();
            Run(o, () =>
            {
                switch (req)
                {
                    case 5: db.BeginTran(); break;                                // TM_BEGIN_XACT
                    case 7:                                                       // TM_COMMIT_XACT
                    case 8:                                                       // TM_ROLLBACK_XACT
                        {
                            int nl = m[p++]; p += nl * 2;
                            bool begin = p < m.Length && (m[p] & 1) != 0;
                            if (req == 7) db.CommitTran(true); else db.RollbackTran(null);
                            if (begin) db.BeginTran();
                            break;
                        }
                    case 9:                                                       // TM_SAVE_XACT
                        {
                            int nl = m[p++]; db.SaveTran(Encoding.Unicode.GetString(m, p, nl * 2));
                            break;
                        }
                    // Only begin, commit, rollback and save requests are handled. Any other
                    // transaction-manager request, such as enlisting in a distributed transaction,
                    // fails with error 8509, while SQL Server supports those requests.
                    default:
                        o.Error(8509, 16, "The SQL Server stand-in has no distributed transactions (transaction-manager request " + req + ").");
                        break;
                }
            });
            if (!o.Failed) o.Done(0, 0, 0);
            Send(o);
        }
    }

    /// <summary>An RPC parameter.</summary>
    public sealed class Param
    {
        public string Name;
        public object Value;   // null, long, double, decimal, string, DateTime, bool, byte[]
        public string Type;    // T-SQL type name
    }

    /// <summary>Reads a TYPE_INFO and a value of an RPC parameter.</summary>
    static class RpcValue
    {
        public static Param Read(byte[] m, ref int p, string name)
        {
            var r = new Param { Name = name };
            byte t = m[p++];
            switch (t)
            {
                case 0x1F: r.Type = "int"; return r;
                case 0x30: r.Type = "tinyint"; r.Value = (long)m[p]; p += 1; return r;
                case 0x32: r.Type = "bit"; r.Value = m[p] != 0; p += 1; return r;
                case 0x34: r.Type = "smallint"; r.Value = (long)BitConverter.ToInt16(m, p); p += 2; return r;
                case 0x38: r.Type = "int"; r.Value = (long)BitConverter.ToInt32(m, p); p += 4; return r;
                case 0x7F: r.Type = "bigint"; r.Value = BitConverter.ToInt64(m, p); p += 8; return r;
                case 0x3B: r.Type = "real"; r.Value = (double)BitConverter.ToSingle(m, p); p += 4; return r;
                case 0x3E: r.Type = "float"; r.Value = BitConverter.ToDouble(m, p); p += 8; return r;
                case 0x3D: r.Type = "datetime"; r.Value = DateTime8(m, p); p += 8; return r;
                case 0x3A: r.Type = "smalldatetime"; r.Value = DateTime4(m, p); p += 4; return r;
                case 0x3C: r.Type = "money"; r.Value = Money8(m, p); p += 8; return r;
                case 0x7A: r.Type = "smallmoney"; r.Value = BitConverter.ToInt32(m, p) / 10000m; p += 4; return r;
                case 0x26: // INTN
                    {
                        p++; int len = m[p++];
                        r.Type = len == 8 ? "bigint" : "int";
                        if (len == 1) r.Value = (long)m[p];
                        else if (len == 2) r.Value = (long)BitConverter.ToInt16(m, p);
                        else if (len == 4) r.Value = (long)BitConverter.ToInt32(m, p);
                        else if (len == 8) r.Value = BitConverter.ToInt64(m, p);
                        p += len; return r;
                    }
                case 0x68: { p++; int len = m[p++]; r.Type = "bit"; if (len > 0) r.Value = m[p] != 0; p += len; return r; }
                case 0x6D: { p++; int len = m[p++]; r.Type = "float"; if (len == 4) r.Value = (double)BitConverter.ToSingle(m, p); else if (len == 8) r.Value = BitConverter.ToDouble(m, p); p += len; return r; }
                case 0x6E: { p++; int len = m[p++]; r.Type = "money"; if (len == 4) r.Value = BitConverter.ToInt32(m, p) / 10000m; else if (len == 8) r.Value = Money8(m, p); p += len; return r; }
                case 0x6F: { p++; int len = m[p++]; r.Type = "datetime"; if (len == 4) r.Value = DateTime4(m, p); else if (len == 8) r.Value = DateTime8(m, p); p += len; return r; }
                case 0x6A:
                case 0x6C:
                    {
                        p++; int prec = m[p++], scale = m[p++]; int len = m[p++];
                        r.Type = "decimal(" + prec + "," + scale + ")";
                        if (len > 0)
                        {
                            bool pos = m[p] == 1;
                            var w = new int[4];
                            for (int i = 0; i < (len - 1) / 4 && i < 4; i++) w[i] = BitConverter.ToInt32(m, p + 1 + i * 4);
                            r.Value = new decimal(w[0], w[1], w[2], !pos, (byte)Math.Min(scale, 28));
                        }
                        p += len; return r;
                    }
                case 0x28: { int len = m[p++]; r.Type = "date"; if (len == 3) r.Value = new DateTime(1, 1, 1).AddDays(m[p] | m[p + 1] << 8 | m[p + 2] << 16); p += len; return r; }
                case 0x29:
                    {
                        int scale = m[p++]; int len = m[p++]; r.Type = "time";
                        if (len > 0) r.Value = new DateTime(1900, 1, 1).Add(Time(m, p, len, scale)).ToString("HH:mm:ss.fffffff");
                        p += len; return r;
                    }
                case 0x2A:
                case 0x2B:
                    {
                        int scale = m[p++]; int len = m[p++]; r.Type = "datetime2";
                        if (len > 0)
                        {
                            int tl = len - 3 - (t == 0x2B ? 2 : 0);
                            TimeSpan ts = Time(m, p, tl, scale);
                            int q = p + tl;
                            DateTime d = new DateTime(1, 1, 1).AddDays(m[q] | m[q + 1] << 8 | m[q + 2] << 16).Add(ts);
                            if (t == 0x2B) d = d.AddMinutes(BitConverter.ToInt16(m, q + 3));
                            r.Value = d;
                        }
                        p += len; return r;
                    }
                case 0x24: { p++; int len = m[p++]; r.Type = "uniqueidentifier"; if (len == 16) { var g = new byte[16]; Array.Copy(m, p, g, 0, 16); r.Value = new Guid(g).ToString(); } p += len; return r; }
                case 0xA7:
                case 0xAF:
                case 0xE7:
                case 0xEF:
                    {
                        int max = BitConverter.ToUInt16(m, p); p += 2;
                        int lcid = BitConverter.ToInt32(m, p) & 0xFFFFF; int sortId = m[p + 4]; p += 5;
                        bool uni = t == 0xE7 || t == 0xEF;
                        r.Type = (uni ? "nvarchar" : "varchar") + (max == 0xFFFF ? "(max)" : "(" + (uni ? max / 2 : max) + ")");
                        byte[] b = max == 0xFFFF ? Plp(m, ref p) : Short(m, ref p);
                        if (b != null) r.Value = uni ? Encoding.Unicode.GetString(b) : CodePage(lcid, sortId).GetString(b);
                        return r;
                    }
                case 0xA5:
                case 0xAD:
                    {
                        int max = BitConverter.ToUInt16(m, p); p += 2;
                        r.Type = "varbinary" + (max == 0xFFFF ? "(max)" : "(" + max + ")");
                        r.Value = max == 0xFFFF ? Plp(m, ref p) : Short(m, ref p);
                        return r;
                    }
                case 0x23:
                case 0x63:
                case 0x22:
                    {
                        p += 4; int lcid = 0x411, sortId = 0;
                        if (t != 0x22) { lcid = BitConverter.ToInt32(m, p) & 0xFFFFF; sortId = m[p + 4]; p += 5; }
                        int len = BitConverter.ToInt32(m, p); p += 4;
                        r.Type = t == 0x63 ? "ntext" : t == 0x23 ? "text" : "image";
                        if (len >= 0)
                        {
                            var b = new byte[len]; Array.Copy(m, p, b, 0, len); p += len;
                            r.Value = t == 0x63 ? Encoding.Unicode.GetString(b) : t == 0x23 ? (object)CodePage(lcid, sortId).GetString(b) : b;
                        }
                        return r;
                    }
                case 0xF1:
                    {
                        byte schema = m[p++];
                        if (schema != 0) { p += 1 + m[p] * 2; p += 1 + m[p] * 2; p += 2 + BitConverter.ToUInt16(m, p) * 2; }
                        r.Type = "xml";
                        byte[] b = Plp(m, ref p);
                        if (b != null) r.Value = Encoding.Unicode.GetString(b);
                        return r;
                    }
            }
            throw new NotSupportedException("parameter " + name + " has TDS type 0x" + t.ToString("X2") + ", which the stand-in does not read");
        }

        static byte[] Short(byte[] m, ref int p)
        {
            int len = BitConverter.ToUInt16(m, p); p += 2;
            if (len == 0xFFFF) return null;
            var b = new byte[len]; Array.Copy(m, p, b, 0, len); p += len;
            return b;
        }

        static byte[] Plp(byte[] m, ref int p)
        {
            ulong total = BitConverter.ToUInt64(m, p); p += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = BitConverter.ToInt32(m, p); p += 4;
                if (n == 0) break;
                ms.Write(m, p, n); p += n;
            }
            return ms.ToArray();
        }

        static TimeSpan Time(byte[] m, int p, int len, int scale)
        {
            long v = 0;
            for (int i = len - 1; i >= 0; i--) v = (v << 8) | m[p + i];
            for (int i = scale; i < 7; i++) v *= 10;
            return new TimeSpan(v);
        }

        static DateTime DateTime8(byte[] m, int p)
        {
            int days = BitConverter.ToInt32(m, p);
            uint t = BitConverter.ToUInt32(m, p + 4);
            return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(t * (TimeSpan.TicksPerSecond / 300.0)));
        }

        static DateTime DateTime4(byte[] m, int p)
        {
            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2));
        }

        static decimal Money8(byte[] m, int p)
        {
            long v = ((long)BitConverter.ToInt32(m, p) << 32) | BitConverter.ToUInt32(m, p + 4);
            return v / 10000m;
        }

        static Encoding CodePage(int lcid, int sortId)
        {
            try
            {
                if (sortId == 0 && lcid != 0) return Encoding.GetEncoding(new System.Globalization.CultureInfo(lcid).TextInfo.ANSICodePage);
            }
            catch (Exception) { }
            return Session.ShiftJis;
        }
    }
}
