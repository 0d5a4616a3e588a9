// The TDS side of the SQL Server stand-in: packets, PRELOGIN, LOGIN7, SQL batches, RPC
// (sp_executesql), transaction-manager requests, and the tokens of the answers.
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

sealed class TdsSession
{
    const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, TransactionManager = 0x0E, Attention = 0x06;

    readonly NetworkStream stream;
    readonly Executor executor;
    int packetSize = 4096;

    public TdsSession(NetworkStream stream, Executor executor)
    {
        this.stream = stream;
        this.executor = executor;
    }

    public void Run()
    {
        while (true)
        {
            byte type, status;
            byte[] payload = ReadMessage(out type, out status);
            if (payload == null)
                return;
            var output = new TdsOutput();
            if ((status & 0x08) != 0)
            {
                executor.ResetSession();
                output.EnvChange(18, Array.Empty<byte>(), Array.Empty<byte>());
            }
            var reader = new TdsReader(payload);
            switch (type)
            {
                case PreLogin:
                    WritePreLoginAnswer(output);
                    Send(0x04, output);
                    continue;
                case Login7:
                    Login(reader, output);
                    break;
                case SqlBatch:
                    reader.SkipAllHeaders();
                    executor.RunBatch(reader.RestAsUnicode(), null, output, false);
                    break;
                case Rpc:
                    RunRpc(reader, output);
                    break;
                case TransactionManager:
                    reader.SkipAllHeaders();
                    executor.TransactionRequest(reader.UShort(), output);
                    output.Done(0, 0, false);
                    break;
                case Attention:
                    output.Done(0x20, 0, false);
                    break;
                default:
                    output.Error("Unsupported TDS message type " + type);
                    output.Done(0x02, 0, false);
                    break;
            }
            Send(0x04, output);
        }
    }

    static void WritePreLoginAnswer(TdsOutput output)
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, terminator.
        byte[][] options = { new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            output.Byte((byte)i);
            output.UShortBigEndian(offset);
            output.UShortBigEndian(options[i].Length);
            offset += options[i].Length;
        }
        output.Byte(0xFF);
        foreach (byte[] option in options)
            output.Bytes(option);
    }

    void Login(TdsReader reader, TdsOutput output)
    {
        int requested = BitConverter.ToInt32(reader.Data, 8);
        if (requested >= 512 && requested <= 32767)
            packetSize = requested;
        string database = reader.StringAt(68);

        var ack = new TdsOutput();
        ack.Byte(1);
        ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.BVarchar("SQL Server stand-in");
        ack.Bytes(new byte[] { 16, 0, 0, 0 });
        output.Byte(0xAD);
        output.UShort(ack.Length);
        output.Bytes(ack.ToArray());
        output.EnvChange(1, Encoding.Unicode.GetBytes(database), Encoding.Unicode.GetBytes("master"), true);
        output.EnvChange(7, TdsOutput.Collation, Array.Empty<byte>());
        output.EnvChange(2, Encoding.Unicode.GetBytes("us_english"), Array.Empty<byte>(), true);
        output.EnvChange(4, Encoding.Unicode.GetBytes(packetSize.ToString()), Encoding.Unicode.GetBytes("4096"), true);
        output.Done(0, 0, false);
    }

    void RunRpc(TdsReader reader, TdsOutput output)
    {
        reader.SkipAllHeaders();
        int nameLength = reader.UShort();
        string procedure = nameLength == 0xFFFF ? (reader.UShort() == 10 ? "sp_executesql" : "?") : reader.Unicode(nameLength);
        reader.UShort(); // option flags
        var parameters = new List<KeyValuePair<string, object>>();
        while (!reader.AtEnd)
        {
            string name = reader.Unicode(reader.Byte());
            reader.Byte(); // status flags
            parameters.Add(new KeyValuePair<string, object>(name, reader.TypedValue()));
        }
        if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || parameters.Count == 0)
        {
            output.Error("Only sp_executesql is supported by the stand-in, not " + procedure);
            output.Done(0x02, 0, false);
            return;
        }
        var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (var parameter in parameters.Skip(2))
            values[parameter.Key.TrimStart('@')] = parameter.Value;
        executor.RunBatch((string)parameters[0].Value, values, output, true);
    }

    byte[] ReadMessage(out byte type, out byte status)
    {
        type = 0;
        status = 0;
        var message = new MemoryStream();
        var header = new byte[8];
        bool first = true;
        while (true)
        {
            if (!ReadExactly(header))
                return null;
            if (first)
            {
                type = header[0];
                status = header[1];
                first = false;
            }
            int length = (header[2] << 8) | header[3];
            var body = new byte[length - 8];
            if (!ReadExactly(body))
                return null;
            message.Write(body);
            if ((header[1] & 0x01) != 0)
                return message.ToArray();
        }
    }

    bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
                return false;
            read += n;
        }
        return true;
    }

    void Send(byte type, TdsOutput output)
    {
        byte[] data = output.ToArray();
        int chunk = packetSize - 8;
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(chunk, data.Length - offset);
            bool last = offset + length >= data.Length;
            var packet = new byte[length + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, length);
            stream.Write(packet);
            offset += length;
        } while (offset < data.Length);
        stream.Flush();
    }
}

/// <summary>Reads the little-endian fields of a request.</summary>
sealed class TdsReader
{
    public readonly byte[] Data;
    int position;

    public TdsReader(byte[] data) { Data = data; }

    public bool AtEnd => position >= Data.Length || Data[position] == 0xFF || Data[position] == 0x80;
    public byte Byte() => Data[position++];
    public int UShort() { int v = BitConverter.ToUInt16(Data, position); position += 2; return v; }
    public int Int() { int v = BitConverter.ToInt32(Data, position); position += 4; return v; }
    public long Long() { long v = BitConverter.ToInt64(Data, position); position += 8; return v; }
    public byte[] Bytes(int count) { var v = Data.AsSpan(position, count).ToArray(); position += count; return v; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string RestAsUnicode() => Encoding.Unicode.GetString(Data, position, Data.Length - position);

    public void SkipAllHeaders()
    {
        if (Data.Length >= 4 && BitConverter.ToInt32(Data, 0) >= 4 && BitConverter.ToInt32(Data, 0) <= Data.Length && position == 0)
            position = BitConverter.ToInt32(Data, 0);
    }

    /// <summary>A LOGIN7 string given by its offset/length pair at the given place.</summary>
    public string StringAt(int place)
    {
        int offset = BitConverter.ToUInt16(Data, place);
        int length = BitConverter.ToUInt16(Data, place + 2);
        return Encoding.Unicode.GetString(Data, offset, length * 2);
    }

    /// <summary>TYPE_INFO followed by the value of an RPC parameter.</summary>
    public object TypedValue()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: // INTN
            {
                Byte();
                int length = Byte();
                if (length == 0) return DBNull.Value;
                return length switch { 1 => (object)(int)Byte(), 2 => UShort(), 4 => Int(), _ => Long() };
            }
            case 0x68: // BITN
                Byte();
                return Byte() == 0 ? DBNull.Value : Byte() != 0;
            case 0x6D: // FLTN
            {
                Byte();
                int length = Byte();
                if (length == 0) return DBNull.Value;
                return length == 4 ? BitConverter.ToSingle(Bytes(4)) : BitConverter.ToDouble(Bytes(8));
            }
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
            {
                Byte();
                Byte();
                int scale = Byte();
                int length = Byte();
                if (length == 0) return DBNull.Value;
                bool positive = Byte() == 1;
                var magnitude = new BigInteger(Bytes(length - 1), isUnsigned: true);
                decimal value = (decimal)magnitude / (decimal)Math.Pow(10, scale);
                return positive ? value : -value;
            }
            case 0x6F: // DATETIMN
            {
                Byte();
                int length = Byte();
                if (length == 0) return DBNull.Value;
                int days = Int();
                uint ticks = (uint)Int();
                return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
            {
                int max = UShort();
                Bytes(5);
                byte[] raw = max == 0xFFFF ? Plp() : ShortLengthBytes();
                if (raw == null) return DBNull.Value;
                return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
            }
            case 0x63: case 0x23: // NTEXT, TEXT
            {
                Int();
                Bytes(5);
                int length = Int();
                if (length == -1) return DBNull.Value;
                byte[] raw = Bytes(length);
                return type == 0x63 ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
            }
            case 0x22: // IMAGE
            {
                Int();
                int length = Int();
                return length == -1 ? DBNull.Value : Bytes(length);
            }
            case 0xA5: case 0xAD: // BIGVARBINARY, BIGBINARY
            {
                int max = UShort();
                byte[] raw = max == 0xFFFF ? Plp() : ShortLengthBytes();
                return raw == null ? DBNull.Value : raw;
            }
            default:
                throw new NotSupportedException("RPC parameter type 0x" + type.ToString("X2"));
        }
    }

    byte[] ShortLengthBytes()
    {
        int length = UShort();
        return length == 0xFFFF ? null : Bytes(length);
    }

    byte[] Plp()
    {
        long total = Long();
        if (total == -1) return null;
        var result = new MemoryStream();
        int chunk;
        while ((chunk = Int()) != 0)
            result.Write(Bytes(chunk));
        return result.ToArray();
    }
}

/// <summary>Builds the token stream of one answer.</summary>
sealed class TdsOutput
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime DateTimeBase = new DateTime(1900, 1, 1);

    readonly MemoryStream buffer = new MemoryStream();

    public int Length => (int)buffer.Length;
    public byte[] ToArray() => buffer.ToArray();
    public void Byte(byte value) => buffer.WriteByte(value);
    public void Bytes(byte[] value) => buffer.Write(value);
    public void UShort(int value) => Bytes(BitConverter.GetBytes((ushort)value));
    public void UShortBigEndian(int value) { Byte((byte)(value >> 8)); Byte((byte)value); }
    public void Int(int value) => Bytes(BitConverter.GetBytes(value));
    public void Long(long value) => Bytes(BitConverter.GetBytes(value));

    public void BVarchar(string value)
    {
        Byte((byte)value.Length);
        Bytes(Encoding.Unicode.GetBytes(value));
    }

    public void UsVarchar(string value)
    {
        UShort(value.Length);
        Bytes(Encoding.Unicode.GetBytes(value));
    }

    /// <summary>ENVCHANGE; text values carry their length in characters, binary ones in bytes.</summary>
    public void EnvChange(byte type, byte[] newValue, byte[] oldValue, bool text = false)
    {
        int divisor = text ? 2 : 1;
        Byte(0xE3);
        UShort(3 + newValue.Length + oldValue.Length);
        Byte(type);
        Byte((byte)(newValue.Length / divisor));
        Bytes(newValue);
        Byte((byte)(oldValue.Length / divisor));
        Bytes(oldValue);
    }

    public void Error(string message, int number = 50000)
    {
        var token = new TdsOutput();
        token.Int(number);
        token.Byte(1);
        token.Byte(16);
        token.UsVarchar(message.Length > 4000 ? message.Substring(0, 4000) : message);
        token.BVarchar("stand-in");
        token.BVarchar("");
        token.Int(1);
        Byte(0xAA);
        UShort(token.Length);
        Bytes(token.ToArray());
    }

    /// <summary>DONE (0xFD), DONEINPROC (0xFF) inside an RPC; status 0x01 more, 0x02 error, 0x10 count.</summary>
    public void Done(int status, long count, bool inProc)
    {
        Byte(inProc ? (byte)0xFF : (byte)0xFD);
        UShort(status);
        UShort(0xC1);
        Long(count);
    }

    public void DoneProc(int status)
    {
        Byte(0x79);
        Int(0);
        Byte(0xFE);
        UShort(status);
        UShort(0xE0);
        Long(0);
    }

    public void ColumnMetadata(IList<Column> columns)
    {
        Byte(0x81);
        UShort(columns.Count);
        foreach (Column column in columns)
        {
            Int(0);
            UShort(0x0001 | 0x0008);
            switch (column.Kind)
            {
                case ColumnKind.Int: Byte(0x26); Byte(4); break;
                case ColumnKind.BigInt: Byte(0x26); Byte(8); break;
                case ColumnKind.Bit: Byte(0x68); Byte(1); break;
                case ColumnKind.Float: Byte(0x6D); Byte(8); break;
                case ColumnKind.Numeric: Byte(0x6C); Byte(17); Byte(38); Byte((byte)column.Scale); break;
                case ColumnKind.DateTime: Byte(0x6F); Byte(8); break;
                case ColumnKind.Binary: Byte(0xA5); UShort(0xFFFF); break;
                default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
            }
            BVarchar(column.Name);
        }
    }

    public void Row(IList<Column> columns, object[] values)
    {
        Byte(0xD1);
        for (int i = 0; i < columns.Count; i++)
        {
            object value = values[i];
            bool isNull = value == null || value is DBNull;
            switch (columns[i].Kind)
            {
                case ColumnKind.Int:
                    if (isNull) { Byte(0); break; }
                    Byte(4); Int(Convert.ToInt32(value));
                    break;
                case ColumnKind.BigInt:
                    if (isNull) { Byte(0); break; }
                    Byte(8); Long(Convert.ToInt64(value));
                    break;
                case ColumnKind.Bit:
                    if (isNull) { Byte(0); break; }
                    Byte(1); Byte((bool)value ? (byte)1 : (byte)0);
                    break;
                case ColumnKind.Float:
                    if (isNull) { Byte(0); break; }
                    Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
                    break;
                case ColumnKind.Numeric:
                    if (isNull) { Byte(0); break; }
                    Numeric((decimal)value, columns[i].Scale);
                    break;
                case ColumnKind.DateTime:
                    if (isNull) { Byte(0); break; }
                    DateTimeValue((DateTime)value);
                    break;
                case ColumnKind.Binary:
                    Plp(isNull ? null : (byte[])value);
                    break;
                default:
                    Plp(isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)));
                    break;
            }
        }
    }

    void Numeric(decimal value, int scale)
    {
        decimal scaled = Math.Round(value * (decimal)Math.Pow(10, scale));
        var magnitude = BigInteger.Abs(new BigInteger(scaled));
        var bytes = new byte[16];
        magnitude.ToByteArray(isUnsigned: true).CopyTo(bytes, 0);
        Byte(17);
        Byte(value < 0 ? (byte)0 : (byte)1);
        Bytes(bytes);
    }

    void DateTimeValue(DateTime value)
    {
        int days = (int)Math.Floor((value.Date - DateTimeBase).TotalDays);
        uint ticks = (uint)Math.Round(value.TimeOfDay.TotalMilliseconds * 0.3);
        Byte(8);
        Int(days);
        Int((int)ticks);
    }

    void Plp(byte[] value)
    {
        if (value == null)
        {
            Long(-1);
            return;
        }
        Long(value.Length);
        if (value.Length > 0)
        {
            Int(value.Length);
            Bytes(value);
        }
        Int(0);
    }
}

enum ColumnKind { Int, BigInt, Bit, Float, Numeric, DateTime, Binary, Text }

sealed class Column
{
    public string Name;
    public ColumnKind Kind;
    public int Scale;
}
