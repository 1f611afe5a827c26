// Stand-in for the extra members that the project's fork of Google.Protobuf adds to its coded
// streams: length-prefixed nested messages and packed lists written and read through a callback.
using System;
using System.IO;
using Google.Protobuf;

public static class CodedStreamExtensions
{
    /// <summary>Writes what the body writes as one length-prefixed field value.</summary>
    public static void WriteMessage(this CodedOutputStream writer, Action<CodedOutputStream> body)
    {
        using (var ms = new MemoryStream())
        {
            var inner = new CodedOutputStream(ms);
            body(inner);
            inner.Flush();
            writer.WriteBytes(ByteString.CopyFrom(ms.ToArray()));
        }
    }

    public static void WriteMessage<T>(this CodedOutputStream writer, Action<CodedOutputStream> body)
    {
        writer.WriteMessage(body);
    }

    /// <summary>A packed list: the body writes all elements, which go out behind one length.</summary>
    public static void WriteRepeated(this CodedOutputStream writer, Action<CodedOutputStream> body)
    {
        writer.WriteMessage(body);
    }

    public static void WriteRepeated<T>(this CodedOutputStream writer, Action<CodedOutputStream> body)
    {
        writer.WriteMessage(body);
    }

    /// <summary>Reads a length and runs the body on just those bytes, so that the body's
    /// ReadTag gives 0 at the end of the nested message.</summary>
    public static void ReadMessage(this CodedInputStream reader, Action<CodedInputStream> body)
    {
        body(new CodedInputStream(reader.ReadBytes().ToByteArray()));
    }

    public static void ReadMessage<T>(this CodedInputStream reader, Action<CodedInputStream> body)
    {
        reader.ReadMessage(body);
    }

    /// <summary>Reads a packed list: the body reads one element per call until the length is used.</summary>
    public static void ReadRepeated(this CodedInputStream reader, Action<CodedInputStream> body)
    {
        var list = new CodedInputStream(reader.ReadBytes().ToByteArray());
        while (!list.IsAtEnd)
        {
            body(list);
        }
    }

    public static void ReadRepeated<T>(this CodedInputStream reader, Action<CodedInputStream> body)
    {
        reader.ReadRepeated(body);
    }

    /// <summary>Reads one element of an unpacked list, whose tag was just read.</summary>
    public static void ReadRepeatedUnPacked(this CodedInputStream reader, uint tag, Action<CodedInputStream> body)
    {
        body(reader);
    }

    public static void ReadRepeatedUnPacked<T>(this CodedInputStream reader, uint tag, Action<CodedInputStream> body)
    {
        body(reader);
    }
}
