// Stand-in for the string table's cipher and key-seed sequence, which the first commit does not
// hold. This build writes no decoder: Decrypt refuses and the seed sequence is empty. The
// embedded string table is missing too, so DecodeString fails before it gets here.
using System;

internal static class ResourceCipher
{
    public static byte[] Decrypt(byte[] key, byte[] data)
    {
        throw new NotSupportedException("The string table's cipher is not part of this build");
    }
}

internal static class SeedSequences
{
    internal sealed class SeedSequenceIterator : IEnumerableOf<int>, IEnumeratorOf<int>
    {
        public int Offset;

        public SeedSequenceIterator(int seed)
        {
        }

        public IEnumeratorOf<int> GetUntypedProvider()
        {
            return this;
        }

        IEnumeratorPlain IEnumerablePlain.GetUntypedProvider()
        {
            return this;
        }

        public bool MoveNext()
        {
            return false;
        }

        public int ReadObject()
        {
            throw new InvalidOperationException();
        }

        object IEnumeratorPlain.ReadObject()
        {
            return ReadObject();
        }

        public void Reset()
        {
        }

        public void Initialize()
        {
        }
    }
}
