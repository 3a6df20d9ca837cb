// Stand-in, not part of the program: the SavedModel protobuf messages of TensorFlow.NET, reduced to
// the fields TensorFlowModelLoader reads (meta graphs, their tags and signatures, tensor names). The
// parse is real (field numbers of tensorflow/core/protobuf/saved_model.proto and meta_graph.proto);
// all other fields are skipped.
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace Tensorflow;

public sealed class SavedModel
{
    public static SavedModelParser Parser { get; } = new();

    public List<MetaGraphDef> MetaGraphs { get; } = new();

    public sealed class SavedModelParser
    {
        public SavedModel ParseFrom(byte[] data)
        {
            var model = new SavedModel();
            ProtoReader.Read(data, (field, input) =>
            {
                if (field != 2) return false; // meta_graphs
                model.MetaGraphs.Add(MetaGraphDef.Parse(input.ReadBytes()));
                return true;
            });
            return model;
        }
    }
}

public sealed class MetaGraphDef
{
    public MetaInfoDef? MetaInfoDef { get; private set; }
    public MapField<string, SignatureDef> SignatureDef { get; } = new();

    internal static MetaGraphDef Parse(ByteString data)
    {
        var def = new MetaGraphDef();
        ProtoReader.Read(data.ToByteArray(), (field, input) =>
        {
            switch (field)
            {
                case 1: def.MetaInfoDef = MetaInfoDef.Parse(input.ReadBytes()); return true;
                case 5:
                    var (key, value) = ProtoReader.ReadMapEntry(input.ReadBytes());
                    def.SignatureDef[key] = Tensorflow.SignatureDef.Parse(value);
                    return true;
                default: return false;
            }
        });
        return def;
    }
}

public sealed class MetaInfoDef
{
    public List<string> Tags { get; } = new();

    internal static MetaInfoDef Parse(ByteString data)
    {
        var info = new MetaInfoDef();
        ProtoReader.Read(data.ToByteArray(), (field, input) =>
        {
            if (field != 4) return false; // tags
            info.Tags.Add(input.ReadString());
            return true;
        });
        return info;
    }
}

public sealed class SignatureDef
{
    public MapField<string, TensorInfo> Inputs { get; } = new();
    public MapField<string, TensorInfo> Outputs { get; } = new();

    internal static SignatureDef Parse(ByteString data)
    {
        var def = new SignatureDef();
        ProtoReader.Read(data.ToByteArray(), (field, input) =>
        {
            if (field != 1 && field != 2) return false; // inputs, outputs
            var (key, value) = ProtoReader.ReadMapEntry(input.ReadBytes());
            (field == 1 ? def.Inputs : def.Outputs)[key] = TensorInfo.Parse(value);
            return true;
        });
        return def;
    }
}

public sealed class TensorInfo
{
    public string Name { get; private set; } = string.Empty;

    internal static TensorInfo Parse(ByteString data)
    {
        var info = new TensorInfo();
        ProtoReader.Read(data.ToByteArray(), (field, input) =>
        {
            if (field != 1) return false; // name
            info.Name = input.ReadString();
            return true;
        });
        return info;
    }
}

internal static class ProtoReader
{
    /// <summary>Calls <paramref name="onField"/> for each field; a field it does not take is skipped.</summary>
    public static void Read(byte[] data, Func<int, CodedInputStream, bool> onField)
    {
        var input = new CodedInputStream(data);
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            var field = WireFormat.GetTagFieldNumber(tag);
            if (WireFormat.GetTagWireType(tag) != WireFormat.WireType.LengthDelimited || !onField(field, input))
                input.SkipLastField();
        }
    }

    /// <summary>A map entry is a message with the key in field 1 and the value in field 2.</summary>
    public static (string Key, ByteString Value) ReadMapEntry(ByteString entry)
    {
        string key = string.Empty;
        ByteString value = ByteString.Empty;
        Read(entry.ToByteArray(), (field, input) =>
        {
            if (field == 1) key = input.ReadString();
            else if (field == 2) value = input.ReadBytes();
            else return false;
            return true;
        });
        return (key, value);
    }
}
