/*
 * Decodes strings that the program refers to by integer codes, reading them from an embedded
 * manifest resource. DecodeString holds a lock on the shared cache and returns cached text when
 * present. On a miss with no open reader, it opens the resource, reads the key header and derives
 * s_key, partly from s_callerHash, which the static constructor fills from the type whose call
 * first touched this class. Each entry is located from its code and may redirect to another code;
 * otherwise it is decrypted by ResourceCipher, optionally decompressed by Decompress and turned
 * into text, which is interned and cached unless the entry says otherwise.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Runtime.CompilerServices;

internal static partial class ResourceStrings
{
	/// <summary>
	/// Derived when the reader is opened; it feeds the entry positions and the per-entry key bytes.
	/// </summary>
	private static int s_key;

	/// <summary>
	/// Null until the first miss, and set back to null once the cache reaches its threshold, so the
	/// next miss reopens the resource.
	/// </summary>
	private static ResourceStrings.ResourceStreamReader s_reader;

	/// <summary>
	/// The executing assembly's public key token; an empty token is stored as null.
	/// </summary>
	private static byte[] s_publicKeyToken;

	/// <summary>
	/// Collects bits from the stack checks; later compared with fixed values to choose which output
	/// path runs.
	/// </summary>
	private static int s_state;

	private static ResourceStrings.ModuleType s_callerType;

	/// <summary>
	/// Set when the header names a key length: one key is shared by every entry.
	/// </summary>
	private static byte[] s_sharedKey;

	/// <summary>
	/// Per-entry key length used when there is no shared key; -1 means each entry stores its own
	/// length.
	/// </summary>
	private static short s_keyLength;

	/// <summary>
	/// Filled by the static constructor, then consumed and zeroed by the first reader setup.
	/// </summary>
	private static int s_callerHash;

	/// <summary>
	/// Also serves as DecodeString's lock object.
	/// </summary>
	private static ResourceStrings.StringInternTable s_cache;

	/// <summary>
	/// Runs once, when the class is first used. It inspects stack frame 1, the method whose call
	/// led here, and sorts that method's declaring type into one of four cases:
	/// RuntimeMethodHandle, no type, another assembly, or this assembly. The case is recorded as a
	/// bit in s_callerType and as a different XOR into the value added to s_callerHash.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static ResourceStrings()
	{
		int num = 1020833845;
		int num2 = -725107913 + num;
		ResourceStrings.s_cache = new ResourceStrings.StringInternTable(1316562401 - num - num2);
		int i = 1;
		StackTrace stackTrace = new StackTrace();
		StackFrame frame = stackTrace.GetFrame(i);
		int num3 = -~~-~-~-~(-889253927 + num + num2) ^ -~~-~-~-~-~((num ^ -1036075599) - num2);
		i--;
		// The frame is null when the stack is shorter than two frames, which leads to the no-type
		// case.
		MethodBase methodBase = (frame != null) ? frame.GetMethod() : null;
		if (frame != null)
		{
			num3 ^= -~-~-~~-(-~~(968825763 - num ^ num2));
		}
		Type type = (methodBase != null) ? methodBase.DeclaringType : null;
		if (type == typeof(RuntimeMethodHandle))
		{
			ResourceStrings.s_callerType |= ResourceStrings.ModuleType.AssemblyResolverYields;
			num3 ^= (762896038 ^ num) - num2 + i;
		}
		else if (type == null)
		{
			ResourceStrings.s_callerType |= ResourceStrings.ModuleType.NullType;
			num3 ^= ~-(-~-~-~~-~(-1316596751 + num ^ num2));
		}
		else if (type.Assembly != typeof(ResourceStrings).Assembly)
		{
			ResourceStrings.s_callerType |= ResourceStrings.ModuleType.DifferentAssemblyCaller;
			num3 ^= 2040761994 - num - num2;
		}
		else
		{
			ResourceStrings.s_callerType |= ResourceStrings.ModuleType.NativeMethodCaller;
			num3 ^= -~~-(-~~-~-~(-1316546239 + num ^ num2)) - i;
		}
		ResourceStrings.s_callerHash += num3;
	}

	/// <summary>
	/// Decompresses an LZ-style stream into destinationBuffer until it is full. A flag byte is read
	/// before each group of eight tokens; a clear bit means one literal byte, a set bit means a
	/// two-byte back-reference. Nothing checks sourceBuffer bounds, so the data must be long enough
	/// for destinationBuffer's length.
	/// </summary>
	private static void Decompress(byte[] sourceBuffer, int sourceOffset, byte[] destinationBuffer)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 128;
		int num4 = destinationBuffer.Length;
		while (num < num4)
		{
			// The mask runs 1, 2, 4, …, 128 after each flag byte, so flag bits are used lowest
			// first, and the mask's start at 128 forces a flag byte to be read before the first
			// token.
			if ((num3 <<= 1) == 256)
			{
				num3 = 1;
				num2 = (int)sourceBuffer[sourceOffset++];
			}
			if ((num2 & num3) != 0)
			{
				// Length is the top six bits of the first byte plus 3, and distance is the first
				// byte's low two bits joined to the second byte. Example: 0x0C 0x05 gives length 6
				// and distance 5.
				int num5 = ((int)sourceBuffer[sourceOffset] >> 2) + 3;
				int num6 = ((int)sourceBuffer[sourceOffset] << 8 | (int)sourceBuffer[sourceOffset + 1]) & 1023;
				sourceOffset += 2;
				int num7 = num - num6;
				// A distance beyond the bytes written so far ends decompression, and the rest of
				// the destination keeps its zeros.
				if (num7 < 0)
				{
					return;
				}
				// Copying one byte at a time lets a reference overlap its own output: distance 1
				// with length 4 repeats the last byte four times. The copy also stops at the end
				// of the destination.
				while ((num5 = num5 - 1) >= 0 && num < num4)
				{
					destinationBuffer[num++] = destinationBuffer[num7++];
				}
			}
			else
			{
				destinationBuffer[num++] = sourceBuffer[sourceOffset++];
			}
		}
	}

	/// <summary>
	/// Holds the cache lock for the whole call, so only one thread at a time touches the reader,
	/// key and state fields. The loop repeats only when an entry redirects to another code.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string DecodeString(int coded)
	{
		int seed = -1012690336;
		int offset = seed + -999275207;
		ResourceStrings.StringInternTable cache;
		Monitor.Enter(cache = ResourceStrings.s_cache);
		try
		{
			int value;
			int num12;
			byte[] array;
			while (true)
			{
				// A cache hit returns before any stream access. After a redirect, this looks up
				// the new code.
				string text = ResourceStrings.s_cache.Find(coded);
				if (text != null)
				{
					return text;
				}
				if (ResourceStrings.s_reader == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					Assembly callingAssembly = Assembly.GetCallingAssembly();
					ResourceStrings.s_state |= (seed ^ -1146673015) + offset;
					Assembly assembly = executingAssembly;
					// The resource name is assembled from constants, two characters per integer.
					StringBuilder nameBuilder = new StringBuilder();
					int num = seed + -461806277 - offset;
					nameBuilder.Append((char)num).Append((char)(num >> 16));
					num = 1536613069 - seed + offset;
					nameBuilder.Append((char)num).Append((char)(num >> 16));
					num = 1807115768 ^ seed ^ offset;
					nameBuilder.Append((char)(num >> 16)).Append((char)num);
					num = seed + -461937341 - offset;
					nameBuilder.Append((char)num).Append((char)(num >> 16));
					num = 1536154316 - seed + offset;
					nameBuilder.Append((char)(num >> 16)).Append((char)num);
					num = 1807181309 ^ seed ^ offset;
					nameBuilder.Append((char)(num >> 16)).Append((char)num);
					num = 999283400 - seed + offset;
					nameBuilder.Append((char)num);
					Stream manifestResourceStream = assembly.GetManifestResourceStream(nameBuilder.ToString());
					int index = 1;
					// Repeats the caller-type check on frame 1 of this call, folding the result
					// into s_state rather than s_callerType.
					StackTrace stackTrace = new StackTrace();
					ResourceStrings.s_state ^= seed + -999277441 ^ offset | index;
					StackFrame frame = stackTrace.GetFrame(index);
					index--;
					MethodBase methodBase = (frame != null) ? frame.GetMethod() : null;
					ResourceStrings.s_state ^= index + ((seed ^ -1269843321) + offset);
					Type type = (methodBase != null) ? methodBase.DeclaringType : null;
					if (frame == null)
					{
						ResourceStrings.s_state ^= 1270096266 - seed ^ offset;
					}
					bool flag = type == typeof(RuntimeMethodHandle);
					ResourceStrings.s_state ^= (seed ^ 1269844569) - offset;
					if (!flag)
					{
						flag = (type == null);
						if (flag)
						{
							ResourceStrings.s_state ^= 999494490 - seed + offset;
						}
					}
					if (flag == (stackTrace != null))
					{
						ResourceStrings.s_state = 32 ^ ResourceStrings.s_state;
					}
					ResourceStrings.s_state ^= seed + -999277409 ^ offset | 1 + index;
					ResourceStrings.s_reader = new ResourceStrings.ResourceStreamReader(manifestResourceStream);
					// A nonzero first header value is the byte count of a shared key. Zero means
					// the next value gives a fixed per-entry key length.
					short num2 = (short)(ResourceStrings.s_reader.ReadInt16() ^ (short)(-~~-(-~-~~(999287862 - seed + offset))));
					if (num2 == 0)
					{
						ResourceStrings.s_keyLength = (short)(ResourceStrings.s_reader.ReadInt16() ^ (short)~-~-(-~~-~((seed ^ 1270338621) - offset)));
					}
					else
					{
						ResourceStrings.s_sharedKey = ResourceStrings.s_reader.ReadBytes((int)num2);
					}
					callingAssembly = assembly;
					AssemblyName assemblyName;
					try
					{
						assemblyName = callingAssembly.GetName();
					}
					catch
					{
						assemblyName = new AssemblyName(callingAssembly.FullName);
					}
					// Whether the token is null is later weighed against a state check to decide
					// whether decrypted bytes get XORed with it.
					ResourceStrings.s_publicKeyToken = assemblyName.GetPublicKeyToken();
					if (ResourceStrings.s_publicKeyToken != null && ResourceStrings.s_publicKeyToken.Length == 0)
					{
						ResourceStrings.s_publicKeyToken = null;
					}
					value = ResourceStrings.s_callerHash;
					value ^= -2125765158 - seed + offset;
					// Cleared right after use, so the static constructor's value counts only
					// toward the first setup.
					ResourceStrings.s_callerHash = 0;
					value ^= seed ^ 428387119 ^ offset;
					value ^= 1474470858 - seed - offset;
					int num3 = value;
					int num4 = 0;
					int num5 = (seed + -1270306124 + offset) * num3 % (1243023380 ^ seed ^ offset);
					int num6 = num5;
					SeedSequences.SeedSequenceIterator iterator = new SeedSequences.SeedSequenceIterator(-999275209 + seed - offset);
					iterator.Offset = num6;
					IEnumeratorOf<int> enumerator = ((IEnumerableOf<int>)iterator).GetUntypedProvider();
					try
					{
						// Each value from the seed sequence is mixed into num5, which then goes
						// into the key.
						while (enumerator.MoveNext())
						{
							int num7 = enumerator.ReadObject();
							num5 ^= num4 - num7 << 2;
							num4 += num5 >> 3;
						}
					}
					finally
					{
						if (enumerator != null)
						{
							enumerator.Initialize();
						}
					}
					int num8 = num5;
					value ^= seed + -998560149 - offset + -~~-~-~-~(999274898 - seed + offset);
					int num9 = num8 + (294897108 ^ seed ^ offset) ^ 1826352520 - seed + offset;
					value ^= -~~-~-~-(-~~(-696680701 + seed - offset));
					value += num9;
					ResourceStrings.s_state = ResourceStrings.s_state & 1267710521 - seed + offset ^ -999268419 + seed - offset;
					// Saved so that later calls on the same reader take the else branch and reuse
					// it.
					ResourceStrings.s_key = value;
					if (((int)ResourceStrings.s_callerType & ~-(-~~-~-~-~(seed ^ -1269843435 ^ offset))) == 0)
					{
						ResourceStrings.s_state = -999231245 + seed - offset;
					}
				}
				else
				{
					value = ResourceStrings.s_key;
				}
				// When s_state holds this exact value, a fixed three-character string is returned
				// and the resource is not read.
				if (ResourceStrings.s_state == 999319169 - seed + offset)
				{
					char[] chars2 = new char[3];
					chars2[0] = (char)((1269843345 ^ seed) - offset);
					chars2[1] = '0';
					chars2[2] = (char)(999275295 - seed + offset);
					return new string(chars2);
				}
				// The entry's stream position comes from the code XORed with the key and
				// constants.
				int num10 = coded ^ (1660950708 ^ seed ^ offset) ^ value;
				num10 ^= seed + -476350456 - offset;
				ResourceStrings.s_reader.GetStream().Position = (long)num10;
				if (ResourceStrings.s_sharedKey != null)
				{
					array = ResourceStrings.s_sharedKey;
				}
				else
				{
					short num11;
					// With no shared key, the entry key length is either fixed or read from the
					// entry itself; a length of zero leaves the cipher key null.
					if (ResourceStrings.s_keyLength == -1)
					{
						num11 = (short)(ResourceStrings.s_reader.ReadInt16() ^ (999273803 - seed ^ offset) ^ num10);
					}
					else
					{
						num11 = ResourceStrings.s_keyLength;
					}
					if (num11 == 0)
					{
						array = null;
					}
					else
					{
						array = ResourceStrings.s_reader.ReadBytes((int)num11);
						for (int i = 0; i != array.Length; i++)
						{
							// Key byte i is XORed with byte i mod 4 of s_key, lowest byte first: i
							// = 0 uses bits 0–7, and i = 5 uses bits 8–15.
							array[i] ^= (byte)(ResourceStrings.s_key >> ((3 & i) << 3));
						}
					}
				}
				num12 = ResourceStrings.s_reader.ReadInt32() ^ num10 ^ ~-(-~~-(-~-~~((seed ^ -1382729477) - offset))) ^ value;
				// Any header value other than the redirect marker is a real entry and leaves the
				// loop.
				if (num12 != (-1270311417 + seed ^ offset))
				{
					break;
				}
				byte[] array2 = ResourceStrings.s_reader.ReadBytes(4);
				coded = (1382729477 ^ seed) + offset ^ value;
				// A redirect's four bytes form the new code, with byte 1 highest, then byte 3,
				// byte 0 and byte 2, XORed with a negated key-derived value. The loop then
				// retries, starting with the cache.
				coded = (array2[2] | ((int)array2[3] << 16) | ((int)array2[0] << 8) | ((int)array2[1] << 24)) ^ -coded;
			}
			// Three header bits choose single-byte characters, skipping the cache and compression;
			// the remaining bits are the encrypted byte count.
			bool flag2 = (num12 & (-877172231 - seed ^ offset)) != 0;
			bool flag3 = (num12 & -733440505 + seed + offset) != 0;
			bool flag4 = (num12 & (196101625 ^ seed) - offset) != 0;
			num12 &= 1538746872 - seed - offset;
			byte[] array3 = ResourceCipher.Decrypt(array, ResourceStrings.s_reader.ReadBytes(num12));
			if (ResourceStrings.s_publicKeyToken != null != (ResourceStrings.s_state != -1268703603 + seed + offset))
			{
				for (int j = 0; j < num12; j++)
				{
					// Each byte is XORed with token byte j mod 8 rotated left by three bits; for
					// example, 0x81 becomes 0x0C.
					byte b = ResourceStrings.s_publicKeyToken[j & 7];
					b = (byte)(b << 3 | b >> 5);
					array3[j] = (byte)(array3[j] ^ b);
				}
			}
			int num13 = ResourceStrings.s_state - 12;
			byte[] array4;
			int num14;
			if (!flag4)
			{
				num14 = num12;
				array4 = array3;
			}
			else
			{
				// A compressed payload begins with its decompressed length, stored with byte 1
				// highest, then byte 0, byte 3 and byte 2, and the packed data starts at offset 4.
				num14 = (int)(array3[2] | ((int)array3[0] << 16) | ((int)array3[3] << 8) | ((int)array3[1] << 24));
				array4 = new byte[num14];
				ResourceStrings.Decompress(array3, 4, array4);
			}
			string text2;
			// Single-byte mode widens each byte to a char. Otherwise the bytes are read as UTF-16
			// little-endian through Encoding.Unicode.
			if (flag2 && num13 == 1271919219 - seed - offset)
			{
				char[] array5 = new char[num14];
				for (int k = 0; k < num14; k++)
				{
					array5[k] = (char)array4[k];
				}
				text2 = new string(array5);
			}
			else
			{
				text2 = Encoding.Unicode.GetString(array4, 0, array4.Length);
			}
			num13 += (-1269843322 ^ seed) + offset + (3 & num13) << 5;
			// Unless the derived check value matches, the decoded text is replaced by the integer
			// s formatted with a one-character format string.
			if (num13 != (1269752163 - seed ^ offset))
			{
				int s = num12 + coded ^ -1269374849 + seed + offset ^ num13 & 1270312710 - seed - offset;
				StringBuilder stringBuilder = new StringBuilder();
				int formatChar = (-1269843233 ^ seed) + offset;
				stringBuilder.Append((char)((byte)formatChar));
				text2 = s.ToString(stringBuilder.ToString());
			}
			// Entries flagged as uncached are decoded from the stream on every call.
			if (!flag3)
			{
				text2 = string.Intern(text2);
				// Cached under the current code. After a redirect, that is the target code, so a
				// call with the original code still reads its redirect header before the cache
				// hit.
				ResourceStrings.s_cache.Insert(coded, text2);
				// At the threshold count, the reader and key material are released, and any later
				// miss goes through setup again.
				if (ResourceStrings.s_cache.GetCount() == (1270313017 - seed ^ offset))
				{
					ResourceStrings.s_reader.Close();
					ResourceStrings.s_reader = null;
					ResourceStrings.s_publicKeyToken = null;
					ResourceStrings.s_sharedKey = null;
				}
			}
			return text2;
		}
		finally
		{
			Monitor.Exit(cache);
		}
	}

	/// <summary>
	/// Reads little-endian integers and byte blocks from the resource stream through a four-byte
	/// scratch buffer.
	/// </summary>
	private sealed class ResourceStreamReader
	{
		private Stream m_stream;

		private byte[] m_buffer;

		public ResourceStreamReader(Stream input)
		{
			this.m_stream = input;
			this.m_buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return this.m_stream;
		}

		public short ReadInt16()
		{
			this.Fill(2);
			// Example: bytes 0x34 then 0x12 give 0x1234.
			return (short)((int)this.m_buffer[0] | (int)this.m_buffer[1] << 8);
		}

		public int ReadInt32()
		{
			this.Fill(4);
			return (int)this.m_buffer[0] | (int)this.m_buffer[1] << 8 | (int)this.m_buffer[2] << 16 | (int)this.m_buffer[3] << 24;
		}

		private void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		/// <summary>
		/// Reads exactly count bytes into the scratch buffer, so count must be at most 4. A single
		/// byte uses ReadByte, larger counts loop over partial reads, and an early end of stream
		/// throws EndOfStreamException.
		/// </summary>
		private void Fill(int count)
		{
			int i = 0;
			int num = 0;
			if (count == 1)
			{
				num = this.m_stream.ReadByte();
				if (num == -1)
				{
					this.ThrowEndOfStream();
				}
				this.m_buffer[0] = (byte)num;
				return;
			}
			do
			{
				num = this.m_stream.Read(this.m_buffer, i, count - i);
				if (num == 0)
				{
					this.ThrowEndOfStream();
				}
				i += num;
			}
			while (i < count);
		}

		/// <summary>
		/// After Close the reader cannot be used again; DecodeString drops it and builds a new one
		/// when needed.
		/// </summary>
		public void Close()
		{
			Stream stream = this.m_stream;
			this.m_stream = null;
			if (stream != null)
			{
				stream.Close();
			}
			this.m_buffer = null;
		}

		/// <summary>
		/// A negative count throws. An early end of stream returns a shorter array instead of
		/// throwing.
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] array = new byte[count];
			int num = 0;
			do
			{
				int num2 = this.m_stream.Read(array, num, count);
				if (num2 == 0)
				{
					break;
				}
				num += num2;
				count -= num2;
			}
			while (count > 0);
			if (num != array.Length)
			{
				byte[] array2 = new byte[num];
				Buffer.BlockCopy(array, 0, array2, 0, num);
				array = array2;
			}
			return array;
		}
	}

	/// <summary>
	/// An int-keyed hash table with open addressing and linear probing. Its capacity is a power of
	/// two, so key &amp; (capacity − 1) picks the home slot, and a slot is empty while its value is
	/// null.
	/// </summary>
	internal sealed class StringInternTable
	{
		private ResourceStrings.StringInternTable.Entry[] m_entries;

		private int m_count;

		public StringInternTable()
		{
			this.m_entries = new ResourceStrings.StringInternTable.Entry[16];
		}

		/// <summary>
		/// Doubles the hint, then takes the smallest power of two of at least 16 that reaches it.
		/// Example: hint 20 becomes 40, so capacity is 64. If doubling overflows to a negative
		/// value, capacity falls back to 16.
		/// </summary>
		public StringInternTable(int sizeHint)
		{
			int result = 16;
			sizeHint <<= 1;
			while (result < sizeHint && result > 0)
			{
				result <<= 1;
			}
			if (result < 0)
			{
				result = 16;
			}
			this.m_entries = new ResourceStrings.StringInternTable.Entry[result];
		}

		public int GetCount()
		{
			return this.m_count;
		}

		/// <summary>
		/// Doubles the capacity and reinserts every entry at its new home slot, then recounts. If
		/// doubling would overflow, the table keeps its size.
		/// </summary>
		private void Grow()
		{
			ResourceStrings.StringInternTable.Entry[] array = this.m_entries;
			int num = array.Length;
			int num2 = num * 2;
			if (num2 <= 0)
			{
				return;
			}
			ResourceStrings.StringInternTable.Entry[] array2 = new ResourceStrings.StringInternTable.Entry[num2];
			int num3 = 0;
			for (int i = 0; i < num; i++)
			{
				string text = array[i].value;
				if (text != null)
				{
					int num4 = array[i].key;
					int num5 = num4 & num2 - 1;
					while (array2[num5].value != null)
					{
						if (++num5 >= num2)
						{
							num5 = 0;
						}
					}
					array2[num5].value = text;
					array2[num5].key = num4;
					num3++;
				}
			}
			this.m_entries = array2;
			this.m_count = num3;
		}

		/// <summary>
		/// Probes from the home slot until the key matches or an empty slot is reached. Example:
		/// with 16 slots, key 35 starts at slot 3, then tries 4, 5 and so on, wrapping to 0 at the
		/// end.
		/// </summary>
		public string Find(int key)
		{
			ResourceStrings.StringInternTable.Entry[] array = this.m_entries;
			int num = array.Length;
			int num2 = key & num - 1;
			string result = null;
			while (array[num2].key != key)
			{
				if (array[num2].value == null)
				{
					return result;
				}
				if (++num2 >= num)
				{
					num2 = 0;
				}
			}
			result = array[num2].value;
			return result;
		}

		/// <summary>
		/// An existing key has its value replaced and the count stays the same. A new key raises
		/// the count, and the table grows once the count passes half the capacity; with 16 slots,
		/// that happens on the ninth key.
		/// </summary>
		public void Insert(int key, string text)
		{
			int num = this.m_entries.Length;
			int num2 = num >> 1;
			int i = key & num - 1;
			while (this.m_entries[i].key != key && this.m_entries[i].value != null)
			{
				if (++i >= num)
				{
					i = 0;
				}
			}
			bool isEmpty = this.m_entries[i].value == null;
			this.m_entries[i].value = text;
			if (isEmpty)
			{
				this.m_entries[i].key = key;
				this.m_count++;
				if (this.m_count > num2)
				{
					this.Grow();
				}
			}
		}

		/// <summary>
		/// A default entry, key 0 with a null value, marks an empty slot.
		/// </summary>
		internal struct Entry
		{
			public int key;

			public string value;
		}
	}
}
