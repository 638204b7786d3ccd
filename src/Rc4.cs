/// <summary>
/// Encrypts and decrypts strings with the RC4 stream cipher under one fixed key. RC4 shuffles a
/// 256-entry state once in its constructor, and make XORs data with a keystream started from a
/// fresh copy of that state. Rc4Helper holds one static instance: EncodeRC4 turns UTF-8 text into
/// uppercase hex ciphertext, and DecodeRC4 parses hex, runs make and reads UTF-8.
/// </summary>
class RC4
{
	public int[] box = new int[256];

	public RC4(string key)
	{
		byte[] bytes_key = System.Text.Encoding.UTF8.GetBytes(key);   
		int i = 0;
		int j = 0;
		int temp = 0;
		int key_length = bytes_key.Length;

		//初始化 int 数组 box
		for(i = 0; i < 256; i++){
			box[i] = i;
		}

		//打乱box中的值
		for(i = 0; i < 256; i++){
			j = (j+ box[i] + bytes_key[i%key_length]) % 256;
			temp = box[j];
			box[j] = box[i];
			box[i] = temp;
		}
	}

	public byte[] make(byte[] data)
	{
		int k,tmp;  
		int i, j, t;
		int length = data.Length;
		
		byte[] result = new byte[length];

		int[] temp_box = new int[256];

		// Working on a copy restarts the keystream on each call, so applying make to its own
		// output returns the original bytes.
		i = j = 0;
		for(i = 0; i < 256; ++i){
			temp_box[i] = box[i];
		}

		for( k = 0; k < length; ++k){
			i = (i+1) % 256;
			j = (j + temp_box[i]) %256;

			tmp = temp_box[i];
			temp_box[i] = temp_box[j];
			temp_box[j] = tmp;

			//异或
			t = temp_box[(temp_box[i] + temp_box[j]) % 256];
			result[k] = (byte)(data[k] ^ t);
		}

		return result;
	}
}

public class Rc4Helper{

	//string to byte[]
	public static byte[] hexStringToBytes(string hexString)
	{
		if (hexString == null || hexString == string.Empty) return null;

		hexString = hexString.ToUpper();

		// With an odd length, the last character is dropped.
		int length = hexString.Length / 2;

		char[] hexChars = hexString.ToCharArray();

		byte[] d = new byte[length];

		for (int i = 0; i < length; i++)
		{
			int pos = i * 2;

			d[i] = (byte)(charToByte(hexChars[pos]) << 4 | charToByte(hexChars[pos + 1]));
		}

		return d;
	}

	//char to byte
	private static byte charToByte(char c)
	{
		return (byte)"0123456789ABCDEF".IndexOf(c);
	}

	//byte[] to string 
	public static string bytesToHexString(byte[] bytes)
	{
		char[] hexChars = new char[bytes.Length * 2];

		for (int i = 0; i < bytes.Length; i++)
		{
			int b;
		
			b = bytes[i] >> 4;

			// For a nibble under 10, the shifted sign gives -7, making 48+b ('0'..'9'); otherwise
			// it gives 0, making 55+b. So 0x3C becomes '3' then 'C'.
			hexChars[i*2] = (char)(55+b+(((b-10)>>31)&-7));
			
			b = bytes[i] & 0x0F;

			hexChars[i*2+1] = (char)(55+b+(((b-10)>>31)&-7));
		
		}

		return new string(hexChars);
	}

	//解码
	public static string DecodeRC4(string hexString)
	{		
		return System.Text.Encoding.UTF8.GetString(mRC.make(hexStringToBytes(hexString)));

	}

	//编码
	public static string EncodeRC4(string input)
	{
		return bytesToHexString(mRC.make(System.Text.Encoding.UTF8.GetBytes(input)));
	}

	static RC4 mRC = new RC4("YOUR_RC4_KEY");
}
