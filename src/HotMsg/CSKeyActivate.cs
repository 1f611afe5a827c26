/*
 * Request message with ID 154 carrying one string, keyActivate, as field 1 under tag 10 (field 1,
 * length-delimited). The getter turns null into "", so Encode omits the field for both null and
 * empty strings.
 */
using Google.Protobuf;

namespace HotMsg
{
public class CSKeyActivate : MessageBase
{

public override int MessageID {get{return 154;}}

    private bool has__pbn__keyActivate;
    private string __pbn__keyActivate;
public string keyActivate {
get{return __pbn__keyActivate ?? "";}
set{has__pbn__keyActivate = true;
__pbn__keyActivate=value;}
}
public bool keyActivateSpecified {
get{return has__pbn__keyActivate;}
}
public void ResetkeyActivate(){
has__pbn__keyActivate = false;
}
public override void Encode(CodedOutputStream writer)
{
             if (keyActivate != "") {
            writer.WriteTag(10);
            writer.WriteString(keyActivate??"");
            }
}
/// <summary>
/// Decode does not clear keyActivate or its flag first, so only an incoming tag 10 changes them.
/// </summary>
public override void Decode(CodedInputStream reader)
{


            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 10:
                        {
                            keyActivate = reader.ReadString();
                            continue;
                        }
                }

                reader.SkipLastField();
            }
}
}
}
