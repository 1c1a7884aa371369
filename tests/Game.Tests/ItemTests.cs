/*
 * Runs a server and players as processes and plays item scenes through their text commands.
 * Objects parses the whole scene listing into names and ground positions, which the tests use to
 * find the nearest bandage or supply box and walk to it. A bandage is picked up and then refused
 * at full health, two players each open a box and take an item, and a third opens a killed
 * fighter's package. Taking an item is checked by counting the item models near the spot before
 * and after.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class ItemTests
    {
        /// <summary>Every object in the scene with its position (x, z), as show prints them.</summary>
        static List<Tuple<string, float, float>> Objects(GameProcess p)
        {
            // The empty path lists the whole scene, waited on until the local player appears; each
            // "name @ (x, y, z)" line gives (name, x, z), e.g. "Bandage(Clone) @ (12.5, 0.2, -3)"
            // becomes ("Bandage(Clone)", 12.5, -3), and Distinct drops repeated lines.
            return Regex.Matches(p.Shows("", "local player"), @"(?m)^(\S.*?) @ \(([-0-9.]+), [-0-9.]+, ([-0-9.]+)\)")
                .Select(m => Tuple.Create(m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
                    float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture))).Distinct().ToList();
        }

        [Fact]
        public void ABandageOnTheGroundIsPickedUpIntoTheBackpack()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 1))
            using (var player = GameProcess.Player(port))
            {
                Play.Login(player, "picker1");
                player.Send("click btnEnterGame");
                player.WaitFor("=> Cool.GameState_FightRunning");
                player.Shows("", "Bandage(Clone)");
                var all = Objects(player);
                var me = all.First(o => o.Item1.StartsWith("local player"));
                // Orders by squared distance, which ranks the same as distance without a square
                // root.
                var bandage = all.Where(o => o.Item1.StartsWith("Bandage"))
                    .OrderBy(o => Math.Pow(o.Item2 - me.Item2, 2) + Math.Pow(o.Item3 - me.Item3, 2)).First();
                Play.WalkTo(player, bandage.Item2, bandage.Item3, 0.3f);

                // with more than one item in reach the map item list opens: pick the bandage's row
                player.Send("click PickItem");
                player.Send("wait 0.5");
                // Matches a map_N row whose third line after it names the bandage; with one item
                // in reach there is no list, no match and no click.
                Match row = Regex.Match(player.Shows("UI2DRoot_Battle", "UIFrameUI"), @"(map_\d+)\n(?:.*\n){2}\s*itemName ""Bandage""");
                if (row.Success)
                    player.Send("click " + row.Groups[1].Value);
                player.Shows("UIFrameUI", "\"1/100\"");
                player.Shows("medicalItem_0", "<Bandage>");

                // a medical item at full health is refused with its tip
                player.Send("click Medical");
                player.Send("wait 0.5");
                player.Send("click medicalItem_0");
                player.Shows("UIPrompt", "Your health is full");
            }
        }

        /// <summary>Opens the container at (x, z) and takes an item (not a gun) out of it: its model leaves the
        /// ground.</summary>
        static void OpenAndTake(GameProcess p, float x, float z)
        {
            Play.WalkTo(p, x, z, 1f);
            p.Shows("UIMapObjectDesc", "\"Open\"");
            p.Send("click PickItem");
            p.Send("wait 1");
            string items = Path.Combine(GameProcess.Root, "001_Client", "Resources", "Item");
            // Counts clones whose name without "(Clone)" is a prefab under Resources/Item, within
            // 3 units on each axis, a square and not a circle; names starting with Jdqs, as the
            // boxes', are left out.
            Func<int> near = () => Objects(p).Count(o => o.Item1.EndsWith("(Clone)") && !o.Item1.StartsWith("Jdqs")
                && File.Exists(Path.Combine(items, o.Item1.Replace("(Clone)", ".prefab"))) && Math.Abs(o.Item2 - x) < 3 && Math.Abs(o.Item3 - z) < 3);
            int before = near();
            // one item in reach is taken at once; with more, the map item list opens
            p.Send("click PickItem");
            p.Send("wait 0.5");
            // Picks the first list row whose icon is not a Rifle or a Shotgun; with no list,
            // nothing is clicked.
            Match row = Regex.Matches(p.Shows("UI2DRoot_Battle", "UIFrameUI"), @"(map_\d+)\n\s*icon <(\w+)>").Cast<Match>()
                .FirstOrDefault(m => m.Groups[2].Value != "Rifle" && m.Groups[2].Value != "Shotgun");
            if (row != null)
                p.Send("click " + row.Groups[1].Value);
            p.Send("wait 1");
            // Exactly one item model must have left the ground near the spot.
            Assert.Equal(before - 1, near());
        }

        [Fact]
        public void BoxesAndADeadFightersPackageOpenAndTheirItemsAreTaken()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 3))
            using (var a = GameProcess.Player(port))
            using (var b = GameProcess.Player(port))
            using (var c = GameProcess.Player(port))
            {
                Play.StartFight(a, b, c);
                foreach (var p in new[] { a, b })
                {
                    var me = Objects(p).First(o => o.Item1.StartsWith("local player"));
                    var box = Objects(p).Where(o => o.Item1.StartsWith("Jdqs_M_WJ_Bujixiang_01"))
                        .OrderBy(o => Math.Pow(o.Item2 - me.Item2, 2) + Math.Pow(o.Item3 - me.Item3, 2)).First();
                    OpenAndTake(p, box.Item2, box.Item3);
                }

                // b, killed by a, leaves its things as a package that c opens
                float[] target = Play.Pos(b, "local player");
                Play.WalkTo(a, target[0], target[1], 1.2f);
                // A fixed number of attacks; the test then relies on b's lose screen appearing
                // within the default wait.
                for (int i = 0; i < 13; ++i)
                {
                    a.Send("click AttackTouchBtn");
                    a.Send("wait 0.6");
                }
                b.Shows("UILose", "Ranking");
                // c opens the package where b last stood.
                OpenAndTake(c, target[0], target[1]);
            }
        }
    }
}
