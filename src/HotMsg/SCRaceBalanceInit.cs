/*
 * Reply message with ID 3333. It carries three int sequence values, the mode state as a nested
 * DRaceBalance, and an optional model number. Encode writes fields 1 to 4 every time and writes
 * model (field 5) only when it is nonzero. Decode resets the first four fields and rebuilds
 * raceBalance from its embedded bytes. It leaves model untouched unless tag 40 appears.
 */
using Google.Protobuf;

namespace HotMsg
{
    //请求太玄镜初始化返回
    public class SCRaceBalanceInit : MessageBase
    {
        public override int MessageID => 3333;

        public int sn
        {
            get;
            set;
        }

        public int preSn
        {
            get;
            set;
        }

        public DRaceBalance raceBalance
        {
            get;
            set;
        }

        public int nextSn
        {
            get;
            set;
        }
        
        /// <summary>
        /// Set by the model setter and cleared by Resetmodel; Encode checks the value, not this
        /// flag.
        /// </summary>
        private bool has__pbn__model;
        private int __pbn__model;

        public int model
        {
            get
            {
                return __pbn__model;
            }
            set
            {
                has__pbn__model = true;
                __pbn__model = value;
            }
        }

        public bool modelSpecified => has__pbn__model;

        public void Resetmodel()
        {
            has__pbn__model = false;
        }

        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8u);
            writer.WriteInt32(sn);
            writer.WriteTag(16u);
            writer.WriteInt32(preSn);
            // Tag 26 is field 3, length-delimited. It is written even when raceBalance is null; in
            // that case the callback encodes no fields into the embedded body.
            writer.WriteTag(26u);
            writer.WriteMessage(delegate(CodedOutputStream msrw)
            {
                if (raceBalance != null)
                {
                    raceBalance.Encode(msrw);
                }
            });
            writer.WriteTag(32u);
            writer.WriteInt32(nextSn);
            if (model != 0)
            {
                writer.WriteTag(40u);
                writer.WriteInt32(model);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            sn = 0;
            preSn = 0;
            // Stays null until a tag 26 arrives, so callers must check raceBalance after Decode.
            raceBalance = null;
            nextSn = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            sn = reader.ReadInt32();
                            continue;
                        }
                    case 16u:
                        {
                            preSn = reader.ReadInt32();
                            continue;
                        }
                    case 26u:
                        {
                            // A fresh DRaceBalance is built for each occurrence of tag 26, so when
                            // the tag repeats, the last one wins and nothing is merged.
                            reader.ReadMessage(delegate (CodedInputStream msgr)
                            {
                                raceBalance = new DRaceBalance();
                                raceBalance.Decode(msgr);
                            });
                            continue;
                        }
                    case 32u:
                        {
                            nextSn = reader.ReadInt32();
                            continue;
                        }
                    case 40u:
                        {
                            model = reader.ReadInt32();
                            continue;
                        }
                }
                // Skips any tag that has no matching case.
                reader.SkipLastField();
            }
        }
    }

}
