/*
 * Wraps native routines from slss.dll, each called with the same fixed id, and turns their short
 * status codes into results. Characters read through zh are mapped to 0–31 by convert_code.
 * check_dk compares positions 1–3 against xz entries picked by positions 4–6. CheckDreamKey
 * combines that error count with zc's status into one bool.
 */
using System.Runtime.InteropServices;
public class DkBuild
{
	[DllImport("slss.dll")]
   private static extern short zv(); 
	/// <summary>
	/// Returns 1 only when zv yields exactly 27, -1 above it and -2 below it; for example 30 gives
	/// -1.
	/// </summary>
	public short loadDreamKey()
	{
	   short stat;
		int licvar;
		
		licvar = zv();
		if (licvar > 27)
		   stat = -1;
		else if (licvar < 27)
			stat = -2;
		else
			stat = 1;
		return stat;
	}//End of loadDreamKey()
	
	
	[DllImport("slss.dll")]
	private static extern char zh(int id, short position, out short status);
	public void unloadDreamKey()
	{
	}
	private int[] xz = new int[32]; // key table placeholder
	
	/// <summary>
	/// Case-insensitive map to 0–31: O, I, Z and S fold onto 0, 1, 2 and 5, and the letters run
	/// from A=10 skipping those four, so Y=31. Any other character keeps 32, and indexing xz with
	/// it raises IndexOutOfRangeException.
	/// </summary>
	private int convert_code(char s)
	{
		int value=32;
		
		if (s == '0' || s == 'O' || s == 'o')
			value = 0;
		if (s == '1' || s == 'I' || s == 'i')
			value = 1;
		if (s == '2' || s == 'Z' || s == 'z')
			value = 2;
		if (s == '3')
			value = 3;
		if (s == '4')
			value = 4;
		if (s == '5' || s == 'S' || s == 's')
			value = 5;
		if (s == '6')
			value = 6;
		if (s == '7')
			value = 7;
		if (s == '8')
			value = 8;
		if (s == '9')
			value = 9;
		if (s == 'A' || s == 'a')
			value = 10;
		if (s == 'B' || s == 'b')
			value = 11;
		if (s == 'C' || s == 'c')
			value = 12;
		if (s == 'D' || s == 'd')
			value = 13;
		if (s == 'E' || s == 'e')
			value = 14;
		if (s == 'F' || s == 'f')
			value = 15;
		if (s == 'G' || s == 'g')
			value = 16;
		if (s == 'H' || s == 'h')
			value = 17;
		if (s == 'J' || s == 'j')
			value = 18;
		if (s == 'K' || s == 'k')
			value = 19;
		if (s == 'L' || s == 'l')
			value = 20;
		if (s == 'M' || s == 'm')
			value = 21;
		if (s == 'N' || s == 'n')
			value = 22;
		if (s == 'P' || s == 'p')
			value = 23;
		if (s == 'Q' || s == 'q')
			value = 24;
		if (s == 'R' || s == 'r')
			value = 25;
		if (s == 'T' || s == 't')
			value = 26;
		if (s == 'U' || s == 'u')
			value = 27;
		if (s == 'V' || s == 'v')
			value = 28;
		if (s == 'W' || s == 'w')
			value = 29;
		if (s == 'X' || s == 'x')
			value = 30;
		if (s == 'Y' || s == 'y')
			value = 31;
		
		return(value);
	}
		
   [DllImport("slss.dll")]
   static extern short zw(int id, short trials);
	/// <summary>
	/// Zero or negative x returns 0 without calling zw.
	/// </summary>
	public short CheckTrialsLeft(short x)
	{
		short stat=0;
		
		if ( x>0 )
			stat = zw(376, x);
		return(stat);
	}
	
   [DllImport("slss.dll")]
	static extern short zy(int id, short sec, int bypass);
	public short CheckTimeLeft(string sec, short bypass)
	{
		short stat=0;
		short ss;
		
		// Only the first character's UTF-16 code is passed; an empty sec throws
		// IndexOutOfRangeException.
		ss = (short)sec[0];
		stat = zy(376, ss, bypass);
		return(stat);
	}
	
   [DllImport("slss.dll")]
   static extern short zc(int id);
	private int check_dk()
	{
		short dk1;
		char dk1nib;
		int dk1code;
		
		char xdknib;
		int rawdk, index;
		
		int errors=0;
		int pass=0;
		
		// Each successful read adds one to the returned count per mismatch; a read without status
		// 1 sets the count to -1.
		for (short count=1; count<=3; count++)
		{
			dk1nib = zh(376, count, out dk1);
			if (dk1 == 1)
			{
				dk1code = convert_code(dk1nib);
				
				short spot;
				// spot ends as count + 3, pairing positions 1, 2, 3 with 4, 5, 6.
				spot = count;
				spot+=(short)1;
				spot+=(short)1;
				spot+=(short)1;
				xdknib = zh(376, spot, out dk1);
				rawdk = convert_code(xdknib);
				index = xz[rawdk];
				if (index != dk1code)
					errors++;
				else
					pass++;
			}
			else
				errors = -1;
		}
		return(errors);
	}
	
	/// <summary>
	/// True only when both zc and check_dk return 0.
	/// </summary>
	public bool CheckDreamKey()
	{
		int stat1, stat2;
		int totalerrors=0, totalpass=0;
		bool ret;
		
		stat1 = zc(376);
		if (stat1 != 0)
			totalerrors++;
		else
			totalpass++;
		
		stat2 = check_dk();
		if (stat2 != 0)
			totalerrors++;
		else
			totalpass++;
		
		if (totalerrors == 0)
			ret = true;
		else
			ret = false;
		return(ret);
	}
	
   [DllImport("slss.dll", CharSet=CharSet.Auto)]
	static extern short zu(int id, [MarshalAs(UnmanagedType.BStr)] string text);
	public short PromptDreamKey(string tt)
	{
		string temp;
		short stat=-100;
		
		if (tt == "")
			stat = zu(376, "");
		else
		{
			temp = tt;
			stat = zu(376, temp);
		}
		return(stat);
	}	
		   
	/// <summary>
	/// On status 1 from position 0, num becomes 31 minus the xz entry at the converted character,
	/// otherwise 0; the zh status is returned either way.
	/// </summary>
	public int getActivationNumber(ref int num)
	{
		char key1nib;
		short key1 = 0;
		key1nib = zh(376, 0, out key1);
		if (key1 == 1)
		{
			num = convert_code(key1nib);
			num = 31 - xz[num];
		}
		else
			num = 0;
		
		return(key1);
	}
}
