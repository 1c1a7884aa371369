// Stands in for the game's fight server (not part of the project): map items and supply containers from the item
// spawn tables, the bag, equipment and embedded items, medical items, dropping.
using System;
using System.Collections.Generic;
using System.Linq;
using Cool;
using Cool.Share.Protocol;
using config.item;
using static GameServer.Rules;
using PropertyType = config.property.PropertyType;

namespace GameServer
{
    class BagItem
    {
        public uint Id;
        public int Conf, Count;
    }

    class MapItem
    {
        public uint Id, Container;
        public int Conf, Count;
        public float X, Z;
    }

    class Box
    {
        public uint Id;
        public float X, Z;
        public readonly List<KeyValuePair<int, int>> Content = new List<KeyValuePair<int, int>>();
    }

    partial class Fight
    {
        readonly Dictionary<uint, MapItem> m_Items = new Dictionary<uint, MapItem>();
        readonly Dictionary<uint, Box> m_Boxes = new Dictionary<uint, Box>();

        static ItemConfig Item(int id) { return Get<ItemConfig>(id); }

        static void Near(float x, float z, float min, float max, out float ox, out float oz)
        {
            double a = Program.Rand.NextDouble() * 2 * Math.PI, r = min + Program.Rand.NextDouble() * (max - min);
            ox = ClampX(x + (float)(r * Math.Cos(a)));
            oz = ClampZ(z + (float)(r * Math.Sin(a)));
        }

        static F2C_CreateMapItem CreateMsg(MapItem m)
        {
            return new F2C_CreateMapItem { uniqueId = m.Id, objId = m.Id, configId = m.Conf, itemCount = m.Count, pos = V3(m.X, 0, m.Z), dir = V3(0, 0, 1), sceneId = (uint)SceneId, containerId = m.Container };
        }

        static F2C_SpawnItemContainerPackage BoxMsg(Box b)
        {
            var msg = new F2C_SpawnItemContainerPackage { id = b.Id, position = V3(b.X, 0, b.Z) };
            msg.itemType.AddRange(b.Content.Select(kv => kv.Key));
            msg.itemCount.AddRange(b.Content.Select(kv => kv.Value));
            return msg;
        }

        void SpawnItem(int conf, int count, float x, float z, uint container = 0)
        {
            MapItem m = new MapItem { Id = NewId(), Conf = conf, Count = count, X = x, Z = z, Container = container };
            m_Items[m.Id] = m;
            Send(CreateMsg(m));
        }

        void SpawnNear(Fighter f, int conf, int count)
        {
            float x, z;
            Near(f.X, f.Z, 0.5f, 1.5f, out x, out z);
            SpawnItem(conf, count, x, z);
        }

        /// <summary>
        /// One piece of an item spawn row: the item and how many (ammo on its own comes as a stack).
        /// </summary>
        static KeyValuePair<int, int> Piece(config.itemSpawn.ItemSpawnPairConfig p)
        {
            return new KeyValuePair<int, int>(p.item.getIntUid(), p.corSpawnItem == null ? Math.Max(1, p.corItemCountEachPiece) : 1);
        }

        /// <summary>
        /// At the countdown: the item spawn rows' pieces near the fighters (in turn), each gun with its ammo beside it,
        /// and a supply container of the spawn table's capacity near each fighter.
        /// </summary>
        void OnCountdown()
        {
            var fighters = Fighters.Where(f => !f.Gone).ToList();
            if (fighters.Count == 0)
                return;
            int k = 0;
            float x, z;
            foreach (var p in Spawns)
            {
                int pieces = (int)Math.Round(p.count * (p.times > 0 ? p.times : 1));
                for (int i = 0; i < pieces; i++)
                {
                    Fighter f = fighters[k++ % fighters.Count];
                    Near(f.X, f.Z, 2, 8, out x, out z);
                    var piece = Piece(p);
                    SpawnItem(piece.Key, piece.Value, x, z);
                    if (p.corSpawnItem != null)
                        SpawnItem(p.corSpawnItem.getIntUid(), p.corItemCountEachPiece, ClampX(x + 0.5f), z);
                }
            }
            foreach (Fighter f in fighters)
            {
                Box b = new Box { Id = NewId() };
                Near(f.X, f.Z, 3, 5, out b.X, out b.Z);
                for (int i = 0; i < ContainerCapacity && Spawns.Count > 0; i++)
                    b.Content.Add(Piece(Spawns[Program.Rand.Next(Spawns.Count)]));
                m_Boxes[b.Id] = b;
                Send(BoxMsg(b));
            }
        }

        /// <summary>
        /// C2F_OpenItemContainer: F2C_OpenItemContainer to all, then its contents as map items beside it; the emptied
        /// container goes (F2C_Disappear), so that it doesn't stand before another one.
        /// </summary>
        public void OpenBox(Fighter f, C2F_OpenItemContainer msg)
        {
            Box b;
            if (!f.Alive || !m_Boxes.TryGetValue((uint)msg.id, out b))
                return;
            Send(new F2C_OpenItemContainer { containerid = b.Id, playerid = f.ObjID });
            float x, z;
            foreach (var kv in b.Content)
            {
                Near(b.X, b.Z, 0.5f, 1.5f, out x, out z);
                SpawnItem(kv.Key, kv.Value, x, z, b.Id);
            }
            m_Boxes.Remove(b.Id);
            Send(new F2C_Disappear { uObjID = b.Id, uSceneID = (uint)SceneId });
        }

        // ---- the bag --------------------------------------------------------------------------------

        static int BagCount(Fighter f, int conf)
        {
            return f.Bag.Where(b => b.Conf == conf).Sum(b => b.Count);
        }

        static void RefreshBag(Fighter f, BagItem b)
        {
            f.Send(new F2C_RefreshInventoryItem { configId = b.Count > 0 ? b.Conf : 0, itemCount = Math.Max(0, b.Count), uniqueId = b.Id });
        }

        /// <summary>
        /// Puts up to count into the bag (stacks of the item's max number, its max carry number, the bag's slots);
        /// returns how many went in.
        /// </summary>
        int AddToBag(Fighter f, int conf, int count)
        {
            ItemConfig c = Item(conf);
            if (c == null || c.category == ItemCatagory.IC_WEAPON)
                return 0;
            int n = c.maxCarryNum > 0 ? Math.Min(count, Math.Max(0, c.maxCarryNum - BagCount(f, conf))) : count;
            int stack = c.isStackable ? Math.Max(1, c.maxNum) : 1, left = n;
            foreach (BagItem b in f.Bag.Where(b => b.Conf == conf && b.Count < stack))
            {
                int put = Math.Min(left, stack - b.Count);
                if (put <= 0)
                    continue;
                b.Count += put;
                left -= put;
                RefreshBag(f, b);
            }
            while (left > 0 && f.Bag.Count < Common("CCI00021"))
            {
                BagItem b = new BagItem { Id = NewId(), Conf = conf, Count = Math.Min(left, stack) };
                f.Bag.Add(b);
                left -= b.Count;
                RefreshBag(f, b);
            }
            return n - left;
        }

        static void TakeStack(Fighter f, BagItem b, int n)
        {
            b.Count -= n;
            if (b.Count <= 0)
                f.Bag.Remove(b);
            RefreshBag(f, b);
        }

        static void TakeFromBag(Fighter f, int conf, int n)
        {
            foreach (BagItem b in f.Bag.Where(x => x.Conf == conf).OrderBy(x => x.Count).ToList())
            {
                if (n <= 0)
                    break;
                int take = Math.Min(n, b.Count);
                TakeStack(f, b, take);
                n -= take;
            }
        }

        /// <summary>
        /// Into the bag if asked and it fits, the rest onto the map.
        /// </summary>
        void Put(Fighter f, int conf, int n, PutItemToWhere destination)
        {
            int rest = destination == PutItemToWhere.Inventory ? n - AddToBag(f, conf, n) : n;
            if (rest > 0)
                SpawnNear(f, conf, rest);
        }

        // ---- equipment ------------------------------------------------------------------------------

        void SetEquip(Fighter f, int slot, int conf)
        {
            f.Equip[slot] = conf;
            Send(new F2C_EquiptItem { playerid = f.ObjID, equiptSlot = slot, itemConfigId = conf });
            if (conf == 0 && SlotOf(f.Atk) == slot)
                SwitchAttackType(f, AttackType.Fist);
            UpdateGear(f);
        }

        int SetEmbed(Fighter f, int slot, int embed, int conf)
        {
            int old = f.Embed[slot, embed];
            f.Embed[slot, embed] = conf;
            Send(new F2C_EquiptEmbedItem { playerid = f.ObjID, equiptSlot = slot, embedSlot = embed, itemConfigId = conf });
            UpdateGear(f);
            return old;
        }

        /// <summary>
        /// Armour and the extended magazine's share, from the equipment's and embedded items' properties.
        /// </summary>
        void UpdateGear(Fighter f)
        {
            float armor = 0, rate = 0;
            for (int slot = 0; slot < f.Equip.Length; slot++)
                for (int e = -1; e < 3; e++)
                {
                    ItemConfig c = Item(e < 0 ? f.Equip[slot] : f.Embed[slot, e]);
                    if (c == null || c.propInfo == null)
                        continue;
                    foreach (var arg in c.propInfo)
                    {
                        if (arg.propertyPair.propertyType == PropertyType.EPT_ARMOR)
                            armor += arg.propertyUpdateValue.propertyValue;
                        else if (arg.propertyPair.propertyType == PropertyType.EPT_FIREARM_EXTRA_USAGE_COUNT)
                            rate += arg.propertyUpdateValue.propertyValue;
                    }
                }
            if (armor != f.Armor)
                Send(new F2C_UpdateProperty { playerid = f.ObjID, propType = (int)PropertyType.EPT_ARMOR, curValue = f.Armor = armor });
            if (rate != f.ShootRate)
            {
                Send(new F2C_UpdateProperty { playerid = f.ObjID, propType = (int)PropertyType.EPT_FIREARM_EXTRA_USAGE_COUNT, curValue = f.ShootRate = rate });
                foreach (int id in f.Ammo.Keys.ToList())
                    f.Ammo[id] = Math.Min(f.Ammo[id], MaxUsage(f, Get<config.skill.SkillConfig>(id)));
            }
        }

        /// <summary>
        /// C2F_PickUpMapItem: onto the equipment slot (the old piece drops), into the gun (the old part goes to the
        /// bag) or into the bag; the map item goes (F2C_RemoveMapItem) or keeps what is left (F2C_RefreshMapItem).
        /// </summary>
        public void PickUp(Fighter f, C2F_PickUpMapItem msg)
        {
            MapItem m;
            if (!f.Alive || !m_Items.TryGetValue(msg.mapItemUniqueId, out m))
                return;
            ItemConfig c = Item(m.Conf);
            int taken, slot = (int)c.equiptType;
            if (msg.destination == PutItemToWhere.Equipt && c.itemType == ItemType.E_EQUIPT && slot >= 0)
            {
                taken = 1;
                int old = f.Equip[slot];
                SetEquip(f, slot, m.Conf);
                if (old != 0)
                    SpawnNear(f, old, 1);
            }
            else if (msg.destination == PutItemToWhere.Equipt && c.itemType == ItemType.E_EMBED && slot >= 0 && f.Equip[slot] != 0)
            {
                taken = 1;
                int old = SetEmbed(f, slot, (int)c.embedType, m.Conf);
                if (old != 0)
                    Put(f, old, 1, PutItemToWhere.Inventory);
            }
            else
                taken = AddToBag(f, m.Conf, m.Count);
            if (taken <= 0)
                return;
            m.Count -= taken;
            if (m.Count > 0)
                Send(new F2C_RefreshMapItem { uniqueId = m.Id, itemCount = m.Count });
            else
            {
                m_Items.Remove(m.Id);
                Send(new F2C_RemoveMapItem { uniqueId = m.Id });
            }
        }

        /// <summary>
        /// C2F_EquiptItem: a piece of equipment from the bag onto its slot; the old one goes to the bag (or the map).
        /// </summary>
        public void EquipFromBag(Fighter f, C2F_EquiptItem msg)
        {
            BagItem b = f.Bag.FirstOrDefault(x => x.Id == msg.itemUniqueId);
            ItemConfig c = b == null ? null : Item(b.Conf);
            if (!f.Alive || c == null || c.itemType != ItemType.E_EQUIPT || c.equiptType < 0)
                return;
            int slot = (int)c.equiptType, old = f.Equip[slot];
            TakeStack(f, b, 1);
            SetEquip(f, slot, b.Conf);
            if (old != 0)
                Put(f, old, 1, PutItemToWhere.Inventory);
        }

        /// <summary>
        /// C2F_EquiptEmbedItem: a part from the bag into the equipment of that slot; the old part goes to the bag.
        /// </summary>
        public void EmbedFromBag(Fighter f, C2F_EquiptEmbedItem msg)
        {
            BagItem b = f.Bag.FirstOrDefault(x => x.Id == msg.itemUniqueId);
            ItemConfig c = b == null ? null : Item(b.Conf);
            if (!f.Alive || c == null || c.itemType != ItemType.E_EMBED || msg.equiptSlot < 0 || msg.equiptSlot >= 9 || f.Equip[msg.equiptSlot] == 0 || c.embedType < 0)
                return;
            TakeStack(f, b, 1);
            int old = SetEmbed(f, msg.equiptSlot, (int)c.embedType, b.Conf);
            if (old != 0)
                Put(f, old, 1, PutItemToWhere.Inventory);
        }

        /// <summary>
        /// C2F_UnEquiptItem: the slot empties; the piece goes to the bag or the map, as asked.
        /// </summary>
        public void UnEquip(Fighter f, C2F_UnEquiptItem msg)
        {
            if (!f.Alive || msg.equiptSlot < 0 || msg.equiptSlot >= 9 || f.Equip[msg.equiptSlot] == 0)
                return;
            int conf = f.Equip[msg.equiptSlot];
            SetEquip(f, msg.equiptSlot, 0);
            Put(f, conf, 1, msg.destination);
        }

        public void UnEmbed(Fighter f, C2F_UnEquiptEmbedItem msg)
        {
            if (!f.Alive || msg.equiptSlot < 0 || msg.equiptSlot >= 9 || msg.embedSlot < 0 || msg.embedSlot >= 3 || f.Embed[msg.equiptSlot, msg.embedSlot] == 0)
                return;
            Put(f, SetEmbed(f, msg.equiptSlot, msg.embedSlot, 0), 1, msg.destination);
        }

        /// <summary>
        /// C2F_DropItem: that many of a bag stack onto the map beside the fighter.
        /// </summary>
        public void Drop(Fighter f, C2F_DropItem msg)
        {
            BagItem b = f.Bag.FirstOrDefault(x => x.Id == msg.inventoryItemId);
            if (!f.Alive || b == null)
                return;
            int n = msg.count <= 0 || msg.count > b.Count ? b.Count : msg.count;
            TakeStack(f, b, n);
            SpawnNear(f, b.Conf, n);
        }

        /// <summary>
        /// C2F_UseMedicalItem: the medical item of that slot (its medical type) fires its skill; at the skill's use one
        /// item is used up and its buff heals.
        /// </summary>
        public void UseMedical(Fighter f, C2F_UseMedicalItem msg)
        {
            ItemConfig c = All<ItemConfig>().FirstOrDefault(x => x.itemType == ItemType.E_MEDICAL && (int)x.medicalType == (int)msg.medicalSlot);
            if (c == null || c.skillConfig == null || BagCount(f, c.getIntUid()) <= 0)
                return;
            Fire(f, c.skillConfig, 0, null, () => TakeFromBag(f, c.getIntUid(), 1));
        }

        /// <summary>
        /// A dead fighter's bag and equipment stay where it died as its package, a container that others open.
        /// </summary>
        void DropAll(Fighter f)
        {
            Box p = new Box { Id = NewId(), X = f.X, Z = f.Z };
            foreach (BagItem b in f.Bag)
                p.Content.Add(new KeyValuePair<int, int>(b.Conf, b.Count));
            f.Bag.Clear();
            for (int slot = 0; slot < f.Equip.Length; slot++)
            {
                for (int e = 0; e < 3; e++)
                    if (f.Embed[slot, e] != 0)
                        p.Content.Add(new KeyValuePair<int, int>(f.Embed[slot, e], 1));
                if (f.Equip[slot] != 0)
                    p.Content.Add(new KeyValuePair<int, int>(f.Equip[slot], 1));
                f.Equip[slot] = 0;
            }
            Array.Clear(f.Embed, 0, f.Embed.Length);
            if (p.Content.Count == 0)
                return;
            m_Boxes[p.Id] = p;
            Send(BoxMsg(p));
        }

        /// <summary>
        /// What a fighter that logs in needs besides its init data: the others' weapons; after a reconnection its own
        /// equipment, bag, skills, buffs and the safe area; once items exist, the map items and containers.
        /// </summary>
        void SendState(Fighter f, bool reconnect)
        {
            foreach (Fighter o in Fighters)
            {
                if ((o == f && !reconnect) || !o.LoggedIn || o.Gone)
                    continue;
                for (int slot = 0; slot < o.Equip.Length; slot++)
                {
                    if (o.Equip[slot] == 0)
                        continue;
                    f.Send(new F2C_EquiptItem { playerid = o.ObjID, equiptSlot = slot, itemConfigId = o.Equip[slot] });
                    for (int e = 0; e < 3; e++)
                        if (o.Embed[slot, e] != 0)
                            f.Send(new F2C_EquiptEmbedItem { playerid = o.ObjID, equiptSlot = slot, embedSlot = e, itemConfigId = o.Embed[slot, e] });
                }
                if (o.Atk != AttackType.Fist)
                    f.Send(new F2C_SwicthAttackType { playerid = o.ObjID, atkType = o.Atk });
            }
            if (State != GameStateID.FightReady)
            {
                foreach (MapItem m in m_Items.Values)
                    f.Send(CreateMsg(m));
                foreach (Box b in m_Boxes.Values)
                    f.Send(BoxMsg(b));
            }
            if (!reconnect)
                return;
            foreach (BagItem b in f.Bag)
                RefreshBag(f, b);
            SendCombatState(f);
            SendSafeArea(f);
        }
    }
}
