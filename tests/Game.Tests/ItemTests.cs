using System;
using System.Collections.Generic;
using System.Globalization;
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
            return Regex.Matches(p.Shows("", "local player"), @"(?m)^(\S.*?) @ \(([-0-9.]+), [-0-9.]+, ([-0-9.]+)\)")
                .Select(m => Tuple.Create(m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
                    float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture))).ToList();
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
                var bandage = all.Where(o => o.Item1.StartsWith("Bandage"))
                    .OrderBy(o => Math.Pow(o.Item2 - me.Item2, 2) + Math.Pow(o.Item3 - me.Item3, 2)).First();
                Play.WalkTo(player, bandage.Item2, bandage.Item3, 0.3f);

                // with more than one item in reach the map item list opens: pick the bandage's row
                player.Send("click PickItem");
                player.Send("wait 0.5");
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
    }
}
