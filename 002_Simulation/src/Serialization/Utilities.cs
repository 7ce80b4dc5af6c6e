/*
 * Serializes objects to XML or binary form, optionally compresses the bytes with BZip2 or GZip
 * behind a 4-byte length prefix, and reverses the steps on read. WriteObjectToFile serializes into
 * a memory stream and then hands it to a compressor or to a straight copy into the target stream.
 * ReadObjectFromStream does the reverse: it decompresses into a MemoryStream, rewinds it and
 * deserializes. The Compress and Decompress pairs must agree on the layout, which is an Int32
 * uncompressed length followed by the compressed payload. Several methods close the streams they
 * are given, so callers cannot reuse them afterwards.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.IO;


namespace Serialization
{
    public static class Utilities
    {
        public static Stream XMLSerializeData<T>(T serializeObject)
        {
            // The stream is rewound before it is returned, so a caller can read the XML from its
            // first byte without seeking.
            var serializer = new XmlSerializer(typeof(T));
            var serializedStream = new MemoryStream();
            serializer.Serialize(serializedStream, serializeObject);
            serializedStream.Seek(0, SeekOrigin.Begin);
            return serializedStream;
        }

        //This deserializer takes a system.IO.Stream but something as read from a file or wherever. 
        public static T XMLDeSerializer<T>(Stream deserializeStream)
        {
            var serializer = new XmlSerializer(typeof(T));
            var result = (T)serializer.Deserialize(deserializeStream);

            // The caller's stream is closed here, so it cannot be read again after deserializing.
            deserializeStream.Close();
            return result;
        }
        /// <summary>
        /// The returned stream is left positioned at its end, not rewound. Every consumer in this
        /// class (the Compress methods, WriteStreamToFileStream and BinaryDeserialize) seeks to 0
        /// before reading it.
        /// </summary>
        public static MemoryStream BinarySerializeData<T>(T serializeObject)
        {
            var serializer = new BinaryFormatter();
            MemoryStream serializeStream = new MemoryStream();
            serializer.Serialize(serializeStream, serializeObject);
            serializeStream.Flush();
            return serializeStream;
        }

        /// <summary>
        /// Writes at the caller's current position and leaves the stream open and unrewound.
        /// </summary>
        public static void BinarySerializeData<T>(T serializeObject, Stream s)
        {
            var serializer = new BinaryFormatter();
            serializer.Serialize(s, serializeObject);
        }

        public static T BinaryDeserialize<T>(Stream deserealizeStream)
        {
            // Seeking to 0 requires a seekable stream. Any leading bytes before the serialized
            // object would break deserialization.
            deserealizeStream.Seek(0, SeekOrigin.Begin);
            var deserializer = new BinaryFormatter();
            var data = (T)deserializer.Deserialize(deserealizeStream);
            deserealizeStream.Close();
            return data;
        }
        //Default the sharp library to inZip the content and write the length as an int for easy reading.
        public static void CompressBZip2(Stream inStream, Stream outStream)
        {
            // The whole input is buffered in one array from position 0, whatever position the
            // caller left it at.
            inStream.Seek(0, SeekOrigin.Begin);
            var byteArrayIn = new Byte[inStream.Length];
            inStream.Read(byteArrayIn, 0, (int)inStream.Length);
            using (var binaryWriter = new BinaryWriter(outStream))
            {
                // Writes the uncompressed length as a 4-byte Int32 ahead of the compressed data,
                // so DecompressBZip2 can size its buffer. For example, a 1000-byte payload
                // produces the Int32 1000 followed by the BZip2 stream.
                binaryWriter.Write(byteArrayIn.Length);
                // Disposing the compression stream completes the compressed data. By the time both
                // using blocks end, outStream is closed.
                using (ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream bzipOutStream = new ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream(outStream))
                {
                    bzipOutStream.Write(byteArrayIn, 0, byteArrayIn.Length);
                }
            }
        }

        public static void CompressGZip(Stream inStream, Stream outStream)
        {
            inStream.Seek(0, SeekOrigin.Begin);
            var byteArrayIn = new Byte[inStream.Length];
            inStream.Read(byteArrayIn, 0, (int)inStream.Length);

            using (var binaryWriter = new BinaryWriter(outStream))
            {
                // Uses the same length-prefix layout as CompressBZip2, so only DecompressGZip can
                // read this output back.
                binaryWriter.Write(byteArrayIn.Length);

                using (ICSharpCode.SharpZipLib.GZip.GZipOutputStream bzipOutStream = new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(outStream))
                {
                    bzipOutStream.Write(byteArrayIn, 0, byteArrayIn.Length);
                }
            }
        }


        public static void DecompressBZip2(Stream inStream, Stream outStream)
        {
            inStream.Seek(0, SeekOrigin.Begin);
            // Both streams must be seekable. Output is written from the start of outStream,
            // overwriting what is there.
            outStream.Seek(0, SeekOrigin.Begin);
            using (var binaryReader = new BinaryReader(inStream))
            {
                // Reads the prefix written by CompressBZip2. The BinaryReader's disposal at the
                // end also closes inStream.
                int length = binaryReader.ReadInt32();
                var outByteArray = new Byte[length];
                using (ICSharpCode.SharpZipLib.BZip2.BZip2InputStream bzipInStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(inStream))
                {
                    int totalRead = 0, chunkRead;
                    // Read may return fewer bytes than asked, so the loop accumulates chunks until
                    // length bytes arrive or the stream reports 0.
                    while (totalRead < length && (chunkRead = bzipInStream.Read(outByteArray, totalRead, length - totalRead)) > 0)
                        totalRead += chunkRead;
                    // Writes the full prefixed length. If the data ended early, the unfilled tail
                    // of the buffer is still written as zeros.
                    outStream.Write(outByteArray, 0, length);
                }
            }
        }

        public static void DecompressGZip(Stream inStream, Stream outStream)
        {
            inStream.Seek(0, SeekOrigin.Begin);
            outStream.Seek(0, SeekOrigin.Begin);
            using (var binaryReader = new BinaryReader(inStream))
            {
                // Expects the layout written by CompressGZip: the Int32 length first, then the
                // GZip data.
                int length = binaryReader.ReadInt32();
                var outByteArray = new Byte[length];
                using (ICSharpCode.SharpZipLib.GZip.GZipInputStream bzipInStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(inStream))
                {
                    int totalRead = 0, chunkRead;
                    while (totalRead < length && (chunkRead = bzipInStream.Read(outByteArray, totalRead, length - totalRead)) > 0)
                        totalRead += chunkRead;
                    outStream.Write(outByteArray, 0, length);
                }
            }
        }
        /// <summary>
        /// Copies the source from its start into fileStream and then closes fileStream. The
        /// caller's stream is unusable afterwards.
        /// </summary>
        public static void WriteStreamToFileStream(Stream serializedData, Stream fileStream)
        {
            var buffer = new byte[serializedData.Length];
            serializedData.Seek(0, SeekOrigin.Begin);
            serializedData.Read(buffer, 0, (int)serializedData.Length);
            fileStream.Write(buffer, 0, buffer.Length);
            fileStream.Close();
        }

        public static void WriteObjectToFile<T>(T writeObject, string FilePath, SerializationType SType, CompressionType CType)
            where T : System.Runtime.Serialization.ISerializable
        {
            // FileMode.Create truncates an existing file before the overloaded method writes to
            // it.
            using (var createdStream = System.IO.File.Open(FilePath, System.IO.FileMode.Create))
            {
                WriteObjectToFile(writeObject, createdStream, SType, CType);
            }
        }

        public static void WriteObjectToFile<T>(T writeObject, Stream FileStream, SerializationType SType, CompressionType CType)
            where T : System.Runtime.Serialization.ISerializable
        {
            // Stream.Null stays in place if SType matches no case. Compression then writes a zero
            // length prefix, and None writes nothing.
            Stream serializeStream = Stream.Null;
            switch (SType)
            {
                case SerializationType.XML:
                    serializeStream = XMLSerializeData(writeObject);
                    break;
                case SerializationType.Binary:
                    serializeStream = BinarySerializeData(writeObject);
                    break;
            }

            // If CType matches no case, nothing is written to FileStream.
            switch (CType)
            {
                case CompressionType.BZip:
                    CompressBZip2(serializeStream, FileStream);
                    break;
                case CompressionType.GZip:
                    CompressGZip(serializeStream, FileStream);
                    break;
                case CompressionType.None:
                    WriteStreamToFileStream(serializeStream, FileStream);
                    break;
            }
        }


        //The file does not need to be the of the same type as the object deserialized. Thats why its a generic, as its fully possible to load in another type of object from a file. 
        public static T ReadObjectFromFile<T>(string filePath, SerializationType sType, CompressionType cType) where T : class
        {
            // A missing file yields null rather than an exception.
            if (File.Exists(filePath))
            {
                using (var fileStream = File.OpenRead(filePath))
                {
                    return ReadObjectFromStream<T>(fileStream, sType, cType);
                }
            }
            else return null;
        }

        public static T ReadObjectFromStream<T>(Stream stream, SerializationType sType, CompressionType cType) where T : class
        {
            // Collects the uncompressed bytes so either deserializer can read them from position
            // 0.
            var memoryStream = new MemoryStream();
            switch (cType)
            {
                case CompressionType.BZip:
                    DecompressBZip2(stream, memoryStream);
                    break;
                case CompressionType.GZip:
                    DecompressGZip(stream, memoryStream);
                    break;
                case CompressionType.None:
                    // SetLength sizes the internal buffer that GetBuffer exposes. The read then
                    // copies straight into it, from the input stream's current position.
                    memoryStream.SetLength(stream.Length);
                    stream.Read(memoryStream.GetBuffer(), 0, (int)stream.Length);
                    break;
            }
            memoryStream.Seek(0, SeekOrigin.Begin);
            // Stays null if sType matches no case.
            T readObject = null;
            switch (sType)
            {
                case SerializationType.XML:
                    readObject = XMLDeSerializer<T>(memoryStream);
                    break;
                case SerializationType.Binary:
                    readObject = BinaryDeserialize<T>(memoryStream);
                    break;
            }
            memoryStream.Flush();
            memoryStream.Close();
            // The caller's stream is closed as well, so it cannot be reused after reading.
            stream.Close();

            return readObject;
        }
    }
}
