/*
 * Maps each character of a string to an upper-case letter by looking up its two-byte code in a
 * table of ascending range starts, and leaves characters that encode to a single byte unchanged.
 */
namespace BudgetCenter.HelpTools
{
	/// <summary>
	/// 将辅助信息中的汉子转换为拼音
	/// </summary>
	public class HZToFirstSpell
	{
		/// <summary>
		/// 将字符串中的汉字转换为拼音首字母
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public string getSpells(string input)
		{
			int len = input.Length;
			string output = "";
			for(int i=0;i<len;i++)
			{
				output += getSpell(input.Substring(i,1));
			}
			return output;
		}

		/// <summary>
		/// 将单个汉子转换为拼音
		/// </summary>
		/// <param name="cn"></param>
		/// <returns></returns>
		public string getSpell(string cn)
		{
			// Encoding.Default depends on the runtime and system settings, so the byte values, and
			// with them the letters chosen, can differ between machines.
			byte[] bytes = System.Text.Encoding.Default.GetBytes(cn);
			if(bytes.Length>1)//确实是汉字
			{
				int area = bytes[0];
				int pos = bytes[1];
				// The first two bytes form one number; for example, bytes 200 and 10 give 51210,
				// which lies between areacode[17] and areacode[18] and so yields 'R'.
				int code = (area<<8) + pos;
				int[] areacode = {45217,45253,45761,46318,46826,47010,47297,47614,48119,48119,49062,49324,49896,50371,50614,50622,50906,51387,51446,52218,52698,52698,52698,52980,53689,54481};
				// Index i covers codes from areacode[i] up to areacode[i+1] (the last one up to
				// 55290) and maps to letter 65+i. Equal neighbouring values make empty ranges, so
				// those indices never match, and codes outside every range give '?'.
				for(int i=0;i<26;i++)
				{
					int max = 55290;
					if(i!=25)max = areacode[i+1];
					if(areacode[i] <= code && code < max)
					{
						byte[] bb = new byte[1];
						bb[0] = (byte)(65 + i);
						return System.Text.Encoding.Default.GetString(bb);
					}
				}
				return "?";
			}
			return cn;
		}
	}
}
