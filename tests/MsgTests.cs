/*
 * Round-trip tests for the generated message classes. Each builds a message, writes it with Encode
 * through a Protocol Buffers CodedOutputStream, reads the bytes back into a fresh instance with
 * Decode, and compares fields. Other tests write the wire bytes by hand to check that packed and
 * unpacked elements merge, that decoding into a used instance drops a nested message the new bytes
 * lack, and that MsgParser maps ids to types.
 */
using System.IO;
using Google.Protobuf;
using HotMsg;
using Xunit;

public class MsgTests {
    static byte[] Bytes(MessageBase m) {
        var ms = new MemoryStream();
        var w = new CodedOutputStream(ms);
        m.Encode(w);
        // Flush comes before ToArray because CodedOutputStream buffers its writes; without it the
        // array can lack the end of the message.
        w.Flush();
        return ms.ToArray();
    }

    static T Decode<T>(byte[] b) where T : MessageBase, new() {
        var m = new T();
        m.Decode(new CodedInputStream(b));
        return m;
    }

    [Fact]
    public void NestedMessageWithPackedListsRoundTrips() {
        var m = new SCActivityTarotInit { adCdTime = 99, tarotConf = new DActivityTarotConf() };
        m.tarot = new DActivityTarot { isStart = 1, broadCount = 4 };
        // As an int32 varint, -1 is sign-extended to ten bytes and 300 takes two, so the packed
        // list is tested past one-byte values.
        m.tarot.selectSns.AddRange(new[] { 3, 300, -1 });
        m.tarot.openSns.Add(7);
        m.selectSns.AddRange(new[] { 1, 2 });

        var d = Decode<SCActivityTarotInit>(Bytes(m));

        Assert.Equal(new[] { 3, 300, -1 }, d.tarot.selectSns);
        Assert.Equal(new[] { 7 }, d.tarot.openSns);
        Assert.Equal(4, d.tarot.broadCount);
        Assert.NotNull(d.tarotConf);
        Assert.Equal(new[] { 1, 2 }, d.selectSns);
        Assert.Equal(99, d.adCdTime);
    }

    [Fact]
    public void UnpackedAndPackedElementsJoinOneList() {
        var ms = new MemoryStream();
        var w = new CodedOutputStream(ms);
        // A tag is the field number times eight plus the wire type. 24 is field 3 as a varint, 26
        // is field 3 length-delimited (a packed block of 6 and 7), and 32 is field 4 as a varint.
        // Field 3 must collect 5, 6, 7, 8 in wire order.
        w.WriteTag(24); w.WriteInt32(5);
        w.WriteTag(26); w.WriteRepeated(l => { l.WriteInt32(6); l.WriteInt32(7); });
        w.WriteTag(24); w.WriteInt32(8);
        w.WriteTag(32); w.WriteInt64(12);
        w.Flush();

        var d = Decode<SCActivityTarotInit>(ms.ToArray());

        Assert.Equal(new[] { 5, 6, 7, 8 }, d.selectSns);
        Assert.Equal(12, d.adCdTime);
    }

    [Fact]
    public void GenericCallFormsRoundTrip() {
        var m = new CSTroopGradeUp { troopId = 9 };
        m.costTroops.AddRange(new[] { 1, 150000 });

        var d = Decode<CSTroopGradeUp>(Bytes(m));

        Assert.Equal(9, d.troopId);
        Assert.Equal(new[] { 1, 150000 }, d.costTroops);
    }

    [Fact]
    public void UintFieldsAndBytesRoundTrip() {
        var m = new SCGainChatMessage { ret = 7, chatRoom = new DChatRoomInfo { roomId = "r", roomType = 3, roomSubType = 200 } };
        // The null entry still comes back as exactly one element, and that element must not be
        // null.
        m.chatMessage.Add(null);
        // The content holds 0 and 255, the lowest and highest byte values.
        var b = new DBroadcastMessage { broadcastType = 2, content = new byte[] { 1, 0, 255 } };
        var c = new CSGainChatMessage { roomType = 5 };
        var z = new DZChatRoomInfo { roomId = "z", roomType = 4, roomSubType = 300 };
        var zc = new CSZChatGainMessage { roomType = 6 };
        var zs = new SCZChatGainMessage { ret = 8 };

        var d = Decode<SCGainChatMessage>(Bytes(m));
        var db = Decode<DBroadcastMessage>(Bytes(b));
        var dc = Decode<CSGainChatMessage>(Bytes(c));
        var dz = Decode<DZChatRoomInfo>(Bytes(z));
        var dzc = Decode<CSZChatGainMessage>(Bytes(zc));
        var dzs = Decode<SCZChatGainMessage>(Bytes(zs));

        Assert.Equal(7u, d.ret);
        Assert.Equal(3u, d.chatRoom.roomType);
        Assert.Equal(200u, d.chatRoom.roomSubType);
        Assert.NotNull(Assert.Single(d.chatMessage));
        Assert.Equal(2u, db.broadcastType);
        Assert.Equal(new byte[] { 1, 0, 255 }, db.content);
        Assert.Equal(5u, dc.roomType);
        Assert.Equal(("z", 4u, 300u), (dz.roomId, dz.roomType, dz.roomSubType));
        Assert.Equal((6u, 8u), (dzc.roomType, dzs.ret));
    }

    [Fact]
    public void ADropIsClearedWhenTheNextReplyHasNone() {
        var chapter = Decode<SCSyncChapterInfo>(Bytes(new SCSyncChapterInfo { chapterId = 1, reward = new DDropInfo() }));
        var puzzle = Decode<SCValhallaPuzzleReward>(Bytes(new SCValhallaPuzzleReward { puzzleReward = 1, dropInfo = new DDropInfo() }));
        Assert.NotNull(chapter.reward);
        Assert.NotNull(puzzle.dropInfo);

        // The same instances are decoded again from bytes without the nested field. The drop must
        // come back null rather than keep the earlier object, which a plain Protocol Buffers merge
        // would keep.
        chapter.Decode(new CodedInputStream(Bytes(new SCSyncChapterInfo { chapterId = 2 })));
        puzzle.Decode(new CodedInputStream(Bytes(new SCValhallaPuzzleReward { puzzleReward = 2 })));

        Assert.Null(chapter.reward);
        Assert.Null(puzzle.dropInfo);
    }

    [Fact]
    public void ParseGivesTheTypeOfTheId() {
        var m = new SCActivityTarotInit { adCdTime = 5 };
        m.selectSns.Add(4);

        var p = MsgParser.Parse(2704, new CodedInputStream(Bytes(m)));

        var t = Assert.IsType<SCActivityTarotInit>(p);
        Assert.Equal(new[] { 4 }, t.selectSns);
        Assert.Equal(5, t.adCdTime);
    }

    [Fact]
    public void ParseGivesNullForAnUnknownId() {
        // Bytes 8, 1 are a valid field 1 varint of 1, so the null comes from the unknown id and
        // not from bad input.
        Assert.Null(MsgParser.Parse(999999, new CodedInputStream(new byte[] { 8, 1 })));
    }

    [Fact]
    public void EachParsedTypeCarriesItsId() {
        // Each id is parsed from an empty payload. An id with no type gives null and is skipped;
        // any other must report that same id as its MessageID.
        for (int id = 0; id < 10000; id++) {
            var p = MsgParser.Parse(id, new CodedInputStream(new byte[0]));
            if (p != null)
                Assert.True(id == p.MessageID, id + " gives " + p.GetType().Name + " with id " + p.MessageID);
        }
    }
}
