/*
 * Unit checks of the shared core without a running game. Config tables are fed as text and queried
 * by uid, a login message is serialized with its protocol id and read back, and buffer processors
 * are chained. A file log and a zip are written to temporary paths, and an event dispatcher is
 * reached by reflection. Skills, logic components and fire point maths are checked too. F writes a
 * float as the tables store it and is also used by ShootingTests to build search rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Cool;
using Cool.Share;
using Cool.Share.Define;
using Cool.Share.Protocol;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class SharedCoreTests
    {
        static string Str(string s)
        {
            // Writes a field as the tables read it: the UTF-8 byte count, a space, the text and a
            // space, while null or empty gives "- ". So "max hp" becomes "6 max hp ", and "坏"
            // becomes "3 坏 " because its three UTF-8 bytes are counted, not its one character.
            return string.IsNullOrEmpty(s) ? "- " : Encoding.UTF8.GetByteCount(s) + " " + s + " ";
        }

        [Fact]
        public void ConfigTablesLoadAndAnswerByUid()
        {
            // Each line pairs a uid prefix with a config class name, and the rows below use those
            // prefixes.
            byte[] prefixes = Encoding.UTF8.GetBytes(Str("CCI") + Str("config.common.CommonInfoConfig") + "\n"
                + Str("FBW") + Str("config.common.ForbiddenWordConfig") + "\n");
            config.XConfDefinition.init(new config.FileEngine(), prefixes);
            config.XConfDefinition.load("config_common_CommonInfoConfig",
                Encoding.UTF8.GetBytes(Str("CCI00001") + Str("max hp") + "100 \n" + Str("CCI00002") + Str("") + "-7 \n"));
            config.XConfDefinition.load("config_common_ForbiddenWordConfig",
                Encoding.UTF8.GetBytes(Str("FBW00001") + "2 " + Str("bad") + Str("坏") + "\n"));
            config.XConfDefinition.finishLoad();

            // A row is found both by the int form of its uid and, below, by the string uid.
            var hp = config.TableConfigs.getConfById<config.common.CommonInfoConfig>(config.Decoder.getIntUid("CCI00001"));
            Assert.Equal("max hp", hp.desc);
            Assert.Equal(100, hp.value);
            Assert.Equal(-7, config.TableConfigs.getConfById<config.common.CommonInfoConfig>("CCI00002").value);
            var words = config.TableConfigs.getConfById<config.common.ForbiddenWordConfig>("FBW00001");
            Assert.Equal(new[] { "bad", "坏" }, words.word);
            // a uid of another table is not answered as this type, an unknown uid not at all
            Assert.Null(config.TableConfigs.getConfById<config.common.CommonInfoConfig>("FBW00001"));
            Assert.Null(config.TableConfigs.getConfById<config.common.CommonInfoConfig>("CCI00003"));
        }

        [Fact]
        public void ProtocolMessageRoundTripsWithItsId()
        {
            Global.InitCommonLib(null, new Log());
            var settings = new ProtocolSettings();
            settings.AddRange(ProtocolSettings.GetAllProtoTypes("Game", "Cool.Share.Protocol"));
            var body = new ProtoBufFormatter { nProtocolIDByteLen = 4 };
            var header = new ProtocolFormatter();

            var msg = new C2L_Login { account = "alice1", password = "pw", name = "Alice" };
            byte[] buff = new byte[256];
            // Serialize returns the body length; the header call then adds the protocol id and
            // grows len by ref, and only those len bytes are copied out of the 256-byte buffer.
            uint len = body.Serialize(msg, buff);
            header.Serialize(settings.GetProtocolID(msg.GetType()), buff, ref len);
            byte[] wire = new byte[len];
            Array.Copy(buff, wire, len);

            int id = 0;
            // The id is read from the header first and then picks the message type the body is
            // read as.
            header.Deserialize(wire, ref id);
            Assert.Equal((int)ProtoID.C2L_Login, id);
            var back = (C2L_Login)body.Deserialize(wire, settings.GetProtocolType(id));
            Assert.Equal("alice1", back.account);
            Assert.Equal("pw", back.password);
            Assert.Equal("Alice", back.name);
            // a type that is no message has no id
            Assert.Equal(-1, settings.GetProtocolID(typeof(string)));
        }

        class AddOne : IBuffProcessor
        {
            /// <summary>
            /// Adding one wraps at 256, so 255 encodes to 0 and decodes back to 255.
            /// </summary>
            public byte[] EncodeBuffer(byte[] buff, ref uint len) { return Array.ConvertAll(buff, b => (byte)(b + 1)); }
            public byte[] DecodeBuffer(byte[] buff) { return Array.ConvertAll(buff, b => (byte)(b - 1)); }
        }

        class Twice : IBuffProcessor
        {
            /// <summary>
            /// Doubling drops the high bit: 200 encodes to 144 and decodes to 72, so only bytes
            /// below 128 come back.
            /// </summary>
            public byte[] EncodeBuffer(byte[] buff, ref uint len) { return Array.ConvertAll(buff, b => (byte)(b * 2)); }
            public byte[] DecodeBuffer(byte[] buff) { return Array.ConvertAll(buff, b => (byte)(b / 2)); }
        }

        [Fact]
        public void BufferProcessorsAreUndoneInTheReverseOrder()
        {
            var processor = new BuffProcessor();
            processor.AddProcessor(new AddOne());
            processor.AddProcessor(new Twice());
            uint len = 3;
            // Encoding turns 1, 2, 3 into 2, 3, 4 and then 4, 6, 8; undone last first, halving
            // gives 2, 3, 4 and subtracting one gives 1, 2, 3.
            byte[] sent = processor.EncodeBuffer(new byte[] { 1, 2, 3 }, ref len);
            Assert.Equal(new byte[] { 1, 2, 3 }, processor.DecodeBuffer(sent));
        }

        [Fact]
        public void AFileLogWritesItsCachedLinesWhenClosed()
        {
            string path = Path.GetTempFileName();
            var log = new FileLog();
            log.Init(path);
            log.OutPut("hello", Cool.LogType.Log);
            log.Close();
            // The line must be in the file after Close; Trim drops any line ending.
            Assert.Equal("hello", File.ReadAllText(path).Trim());
            File.Delete(path);
        }

        [Fact]
        public void AZipUnpacksFilesInFoldersItDoesNotList()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string zip = Path.Combine(dir, "a.zip");
            // The archive holds only the entry "sub/a.txt" with no entry for the folder, so
            // UncompressZip has to create "sub" itself.
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("sub/a.txt").Open()))
                writer.Write("text");
            Cool.Util.UncompressZip(zip, Path.Combine(dir, "out"));
            Assert.Equal("text", File.ReadAllText(Path.Combine(dir, "out", "sub", "a.txt")));
            Directory.Delete(dir, true);
        }

        class Listener
        {
            public object dispatcher;
            public int calls;
            void OnPing()
            {
                calls++;
                // The listener leaves the dispatcher from inside its own handler, while the
                // dispatch is still running.
                dispatcher.GetType().GetMethod("RemoveEventListener").Invoke(dispatcher, new object[] { this });
            }
        }

        [Fact]
        public void AListenerMayLeaveWhileAnEventIsDispatched()
        {
            Type type = typeof(FileLog).Assembly.GetType("Cool.EventDispatcher");
            object dispatcher = Activator.CreateInstance(type);
            var first = new Listener { dispatcher = dispatcher };
            var second = new Listener { dispatcher = dispatcher };
            type.GetMethod("AddEventListener").Invoke(dispatcher, new object[] { first });
            type.GetMethod("AddEventListener").Invoke(dispatcher, new object[] { second });
            // The parameter types pick the (string, object[]) overload of DispatchEvent. Both
            // counts must be 1: the first listener removing itself mid-dispatch must neither skip
            // the second nor call anyone twice.
            type.GetMethod("DispatchEvent", new[] { typeof(string), typeof(object[]) }).Invoke(dispatcher, new object[] { "OnPing", null });
            Assert.Equal(1, first.calls);
            Assert.Equal(1, second.calls);
        }

        [Fact]
        public void ASkillInUseStaysInUseWhenAnotherIsDeleted()
        {
            Engine.Start();
            var skills = new SkillComponent();
            var configs = new List<config.skill.SkillConfig>();
            // Takes every loaded SkillConfig row; the test needs at least two.
            foreach (var o in config.TableConfigs.getTableConf<config.skill.SkillConfig>())
                configs.Add(o.Value as config.skill.SkillConfig);
            var used = skills.AddSkill<SkillBase>(configs[0]);
            skills.AddSkill<SkillBase>(configs[1]);

            // Firing makes this skill the one in use, and deleting the other by its int uid must
            // leave it so.
            used.OnChangeStatus(config.skill.SkillStatus.ST_FIRE);
            skills.DelSkill(configs[1].getIntUid());
            Assert.Same(used, skills.CurUsingSkill);
        }

        class HitComp : LogicGameObjComp
        {
            public int entered;
            public override COMPONENT_TYPE CompType() { return default(COMPONENT_TYPE); }
            public override void OnEnterScene() { entered++; }
        }

        /// <summary>
        /// A subclass, so GetComp&lt;HitComp&gt; is shown to find a component through its base
        /// type.
        /// </summary>
        class SpecialHitComp : HitComp { }

        [Fact]
        public void GameObjFindsComponentsAndFiresMessagesToThem()
        {
            Global.InitCommonLib(null, new Log());
            var go = new LogicGameObj(OBJ_TYPE.OBJ_TYPE_FIGHTER);
            var comp = go.AddComp(new SpecialHitComp());
            Assert.Same(comp, go.GetComp<HitComp>());
            Assert.Same(go, comp.LogicGO);

            go.OnEnterScene(null);
            Assert.Equal(1, comp.entered);
            // the sender itself is not called back
            go.FireMsg(comp, "OnEnterScene");
            Assert.Equal(1, comp.entered);
        }
    
        /// <summary>A float as the config tables write it: the decimal int32 of its bits.</summary>
        internal static string F(float f)
        {
            // 1.5f has the bits 0x3FC00000 and so is written "1069547520 ", while 0f is written "0
            // ".
            return BitConverter.SingleToInt32Bits(f) + " ";
        }

        [Fact]
        public void AFirePointTurnsWithTheCasterAndTheShotGoesWhereItFaces()
        {
            // caster-based fire point 1.5 m up and 0.5 m ahead, shot along the caster's facing
            var confirm = new config.common.ConfirmPosDir();
            confirm.load(new config.DataLine(Encoding.UTF8.GetBytes("1 @ " + F(0) + F(1.5f) + F(0.5f) + "1 0 0 - \n"), 0));
            // a caster at (10, 0, 10) facing +x: the point ahead of it lies at +x
            var at = LocationTrans.GetLocationInfo(confirm, new Cool.CoolMath.Vector3(10, 0, 10),
                new Cool.CoolMath.Vector3(1, 0, 0), Cool.CoolMath.Vector3.zero);

            // Half a metre ahead along +x from (10, 0, 10) and 1.5 m up gives (10.5, 1.5, 10),
            // facing (1, 0, 0), each checked to three decimals.
            Assert.True(at.valid);
            Assert.Equal(10.5f, at.pos.x, 3);
            Assert.Equal(1.5f, at.pos.y, 3);
            Assert.Equal(10f, at.pos.z, 3);
            Assert.Equal(1f, at.dir.x, 3);
            Assert.Equal(0f, at.dir.z, 3);

            // raised 30 degrees, the shot still goes along +x and climbs
            confirm.load(new config.DataLine(Encoding.UTF8.GetBytes("1 @ " + F(0) + F(1.5f) + F(0.5f) + "1 0 30 - \n"), 0));
            at = LocationTrans.GetLocationInfo(confirm, new Cool.CoolMath.Vector3(10, 0, 10),
                new Cool.CoolMath.Vector3(1, 0, 0), Cool.CoolMath.Vector3.zero);
            // Tilting (1, 0, 0) up by 30 degrees gives (cos 30°, sin 30°, 0), about (0.866, 0.5,
            // 0).
            Assert.Equal(0.866f, at.dir.x, 3);
            Assert.Equal(0.5f, at.dir.y, 3);
            Assert.Equal(0f, at.dir.z, 3);
        }
    }
}
