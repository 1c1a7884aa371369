/*
 * Parses the fields of a table row by reading at a DataLine's _offset and moving it past what was
 * consumed. Numbers are ASCII digits ended by a space. A string is a length, the raw bytes and a
 * separator, or a '-' for empty. Bools and object presence are each one marker byte plus a
 * separator. getIntUid and getIntPrefix turn letter-and-digit ids into the integers that
 * TableConfigs keys on.
 */
namespace config
{
	public class Decoder
	{
        public static bool decodeBool(DataLine dl)
        {
            byte[] buff = dl._data;
            byte val = buff[dl._offset++];
            dl._offset++;
            return val == 'o';
        }
        private static float[] floathelper = new float[1];
        private static int[] inthelper = new int[1];
        public static float decodeFloat(DataLine dl)
        {
            inthelper[0] = decodeInt(dl);
            // Reinterprets the 32-bit integer as float bits, using shared static one-element
            // arrays as scratch space.
            System.Buffer.BlockCopy(inthelper, 0, floathelper, 0, 4);
            return floathelper[0];
        }

        public static byte decodeByte(DataLine dl)
        {
            // A plain cast narrows the int, so in an unchecked context out-of-range values keep
            // only their low bits; e.g. 300 becomes 44.
            return (byte)decodeInt(dl);
        }

        public static short decodeShort(DataLine dl)
        {
            return (short)decodeInt(dl);
        }

        public static int decodeInt(DataLine dl)
        {
            int begin = dl._offset;
            // The loop leaves _offset one past the space, and the copied text keeps that trailing
            // space, which Int32.Parse accepts by default.
            while (dl._data[dl._offset++] != 32)// 32 = ' '
            {
                ;
            }
            byte[] str = new byte[dl._offset-begin];
            System.Array.Copy(dl._data, begin, str, 0, dl._offset - begin);
            string st = System.Text.Encoding.Default.GetString(str);
            return System.Int32.Parse(st);
        }

        public static long decodeLong(DataLine dl)
        {
            int begin = dl._offset;
            while (dl._data[dl._offset++] != 32)// 32 = ' '
            {
                ; 
            }
            byte[] str = new byte[dl._offset - begin];
            System.Array.Copy(dl._data, begin, str, 0, dl._offset - begin);
            string st = System.Text.Encoding.Default.GetString(str);
            return System.Int64.Parse(st);
        }

        public static string decodeString(DataLine dl)
        {
            if (dl._data[dl._offset] == '-') {
                dl._offset += 2;
                return string.Empty;
            }

            int len = decodeInt(dl);

            int begin = dl._offset;
            // len counts raw bytes, including escape backslashes, and the extra 1 skips the
            // separator after them. E.g. the bytes 4, space, a, backslash, n, b give len 4 and the
            // string a, newline, b.
            dl._offset += len + 1;

            if (len == 0)
            {
                return string.Empty;
            }

            string ret = string.Empty;
            for (int i = begin; i < begin + len; ++i ) {
                char c = (char)dl._data[i];
                if( c == '\\') {
                    c = (char)dl._data[++i];
                    switch( c ){
                    case '\\':
                        ret += '\\';
                        break;
                    case 'b':
                        ret += '\b';
                        break;
                    case 't':
                        ret += '\t';
                        break;
                    case 'n':
                        ret += '\n';
                        break;
        			case 'f':
						ret += '\f';
						break;
        			case 'r':
						ret += '\r';
						break;
					// Unknown escapes are dropped: neither the backslash nor the character after
					// it is kept.
					default:
						break;
                    }
				}else{
					ret += c;
                }
            }

            // Each byte was widened to one char, so multibyte UTF-8 text arrives as chars 128 to
            // 255. ISO-8859-1 maps those chars back to the original bytes, which are then decoded
            // as UTF-8; e.g. three bytes starting at 0xE0 or above become one character.
            if (IsChinaString(ret))
            {
                System.Text.Encoding encoder = System.Text.Encoding.GetEncoding("iso-8859-1");
                byte[] bytedata = encoder.GetBytes(ret);
                return System.Text.Encoding.UTF8.GetString(bytedata);
            }

            
            return ret;
        }

        public static bool hasObject(DataLine dl)
        {
            byte val = dl._data[dl._offset];
            dl._offset += 2;
            return val == '@';
        }

        public static int getIntUid(string uid)
        {
            int ret = 0;
            int len = uid.Length;
            int len2 = len - 5;
            for (int i = 0; i < len2; ++i)
            {
                // Leading letters are read in base 26 with A as 0, and the last five characters as
                // decimal digits; e.g. AB00012 gives (0*26+1)*100000 + 12 = 100012.
                ret *= 26;
                ret += uid[i] - 65;
            }
            ret *= 100000;
            ret += (uid[len2++] - '0') * 10000;
            ret += (uid[len2++] - '0') * 1000;
            ret += (uid[len2++] - '0') * 100;
            ret += (uid[len2++] - '0') * 10;
            ret += uid[len2] - '0';
            return ret;
        }

        public static int getIntPrefix(string prefix)
        {
            int ret = 0;
            for (int i = 0, len = prefix.Length; i < len; ++i)
            {
                ret *= 26;
                ret += prefix[i] - 65;
            }
            return ret;
        }

        //判断字符窜中是否含中文   
        public static bool IsChinaString(string CString)
        {
            bool BoolValue = false;

            for (int i = 0; i < CString.Length; i++)
            {
                if (System.Convert.ToInt32(System.Convert.ToChar(CString.Substring(i, 1))) < System.Convert.ToInt32(System.Convert.ToChar(128)))
                {
                    BoolValue = false;
                }
                else
                {
                    return BoolValue = true;
                }
            }
            return BoolValue;
        }
	}
}
