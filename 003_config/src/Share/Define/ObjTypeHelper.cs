/*
 * Packs object types into a bit mask, one bit per enum value, and tests a type against such a
 * mask.
 */
using Cool.Share.Define;

namespace Cool.Share.Define
{
    public static class ObjTypeHelper
    {
        public static uint GetMask(params OBJ_TYPE[] types)
        {
            uint mask = 0;
            foreach (var type in types)
            {
                // Example: types with values 0 and 3 give 1 | 8 = 9. C# masks an int shift count
                // to 5 bits, so only values 0 to 31 map to distinct bits; an empty argument list
                // gives 0.
                mask |= (uint)(1 << (int)type);
            }
            return mask;
        }
        public static bool IsMask(OBJ_TYPE eObjType, uint mask)
        {
            return (((1 << (int)eObjType) & (int)mask) != 0);
        }
    }
}
