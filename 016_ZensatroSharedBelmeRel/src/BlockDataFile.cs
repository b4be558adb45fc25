/*
 * Stores fixed-length blocks of struct values in a temporary file under a "_os5000_tmp" subfolder,
 * so frame data can be kept on disk instead of in memory. Create must run first: it makes the
 * folder, picks the file name, opens the stream, and fixes BufferLength and the frame number that
 * maps to block 0. Blocks are written by frame number or appended at the end, and read back by
 * frame number. A block's byte offset is its index times the element size times BufferLength.
 * Dispose closes the stream and removes the file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Zensatro.Shared.BelmeRel
{
    /// <summary>
    /// Blocks are stored back to back with no header, so reads assume every stored block holds
    /// exactly BufferLength elements of T.
    /// </summary>
    public class BlockDataFile<T> : IDisposable where T : struct
    {
        // Constants *************************************************************************************
        private const string BLOCKDATA_FOLDERNAME = "_os5000_tmp";
        private const string BLOCKDATA_FILEPREFIX = "blkdat_";
        private const int BLOCKDATA_FILEDIGITLENGTH = 10;
        private const string BLOCKDATA_FILEEXTENSION = ".tmp";

        // Fields ****************************************************************************************
        private FileStream _fileStream = null!;
		private bool _disposedValue;

		// Properties ************************************************************************************
		public int BufferLength { get; private set; }
        public int BufferCount { get; private set; }
        public int StartFrameNo { get; private set; }
        public string FilePath { get; private set; } = string.Empty;

        // Constructor *****************************************************************************
        public BlockDataFile()
        {

        }

        // Destructor *****************************************************************************
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns a second Dispose call into a no-op, so the stream is not closed twice
            // and the file is not deleted twice.
            if (!_disposedValue)
            {
                _fileStream?.Close();

                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath); // "_os5000_tmp" フォルダに一時的に保管したブロックデータファイルを削除
                }

                _disposedValue = true;
            }
        }

        ~BlockDataFile()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Entry Point *****************************************************************************
        public void Create(string folderPath, int bufferLength, int startFrameNo)
        {
            folderPath = Path.Combine(folderPath, BLOCKDATA_FOLDERNAME); // "_os5000_tmp" フォルダに一時的にブロックデータファイルを保管
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            FilePath = BlockDataFileExt.SynthesizeTemporaryFileName(folderPath, BLOCKDATA_FILEPREFIX, BLOCKDATA_FILEDIGITLENGTH, BLOCKDATA_FILEEXTENSION);
            // If no name could be synthesized, no stream is opened and the properties keep their
            // earlier values.
            if (!string.IsNullOrEmpty(FilePath))
            {
                _fileStream = new FileStream(FilePath, FileMode.Create);

                BufferLength = bufferLength;
                BufferCount = 0;
                StartFrameNo = startFrameNo;
            }
        }

        public T[]? ReadFrameData(int frameNo)
        {
            // The frame number becomes a block index: with StartFrameNo 100, frame 103 reads block
            // 3.
            return ReadBlockData(frameNo - StartFrameNo);
        }

        public IEnumerable<T[]> ReadFrameData(int startFrameNo, int stopFrameNo)
        {
            for (int frameNo = startFrameNo; frameNo <= stopFrameNo; frameNo++)
            {
                int blockNo = frameNo - StartFrameNo;
                // A frame outside the stored range yields an empty array rather than null, so each
                // frame in the range gets one entry; if startFrameNo is greater than stopFrameNo,
                // nothing is yielded.
                if (0 <= blockNo && blockNo < BufferCount)
                {
                    T[]? blockData = ReadBlockData(blockNo);
                    yield return blockData!;
                }
                else
                {
                    yield return new T[0];
                }
            }
        }

        private T[]? ReadBlockData(int bufferNo)
        {
            T[]? buffer = null;
            // A block index at or past BufferCount returns null.
            if (bufferNo >= BufferCount)
            {
                return buffer;
            }

            // A closed FileStream reports CanSeek as false, so the existing file is reopened.
            if (!_fileStream.CanSeek)
            {
                _fileStream = new FileStream(FilePath, FileMode.Open);
            }

            long seek = GetFilePosition(bufferNo);
            _fileStream.Seek(seek, SeekOrigin.Begin);

            int lengthOfBuffer = GetSizeOfBuffer();
            byte[] tmpBuffer = new byte[lengthOfBuffer];
            _fileStream.Read(tmpBuffer, 0, lengthOfBuffer);

            if (tmpBuffer.Length == lengthOfBuffer)
            {
                // Cast reinterprets the raw bytes as T values, and ToArray copies them into a new
                // array.
                buffer = MemoryMarshal.Cast<byte, T>(tmpBuffer).ToArray();
            }

            return buffer;
        }

        public void WriteBlockData(int bufferNo, T[] buffer)
        {
            if (buffer == null)
            {
                return;
            }

            if (!_fileStream.CanSeek)
            {
                _fileStream = new FileStream(FilePath, FileMode.Open);
            }

            long seek = GetFilePosition(bufferNo - StartFrameNo);
            _fileStream.Seek(seek, SeekOrigin.Begin);

            var tmpBuffer = MemoryMarshal.Cast<T, byte>(buffer);
            _fileStream.Write(tmpBuffer);

            // bufferNo is a frame number: both the file position and the count are relative to
            // StartFrameNo, as in ReadFrameData.
            if (BufferCount <= bufferNo - StartFrameNo)
            {
                // With StartFrameNo 100, writing frame 105 to an empty file sets BufferCount to 6,
                // so blocks 0 to 4 count as present even though they were never written.
                BufferCount = bufferNo - StartFrameNo + 1;
            }
        }

        public void AppendBlockData(T[] buffer)
        {
            if (buffer == null)
            {
                return;
            }

            if (!_fileStream.CanSeek)
            {
                _fileStream = new FileStream(FilePath, FileMode.Open);
            }

            // The new block goes to the end of the file, and BufferCount counts it as the next
            // block. The two agree only while the file length is BufferCount whole blocks.
            _fileStream.Seek(0, SeekOrigin.End);

            var tmpBuffer = MemoryMarshal.Cast<T, byte>(buffer);
            _fileStream.Write(tmpBuffer);

            BufferCount++;
        }

        private int GetSizeOfBuffer()
        {
            // For example, float data with a BufferLength of 1024 gives 4096 bytes per block.
            return Marshal.SizeOf(typeof(T)) * BufferLength; // float 型の場合：1元素のサイズ = 4[byte]
        }

        private long GetFilePosition(int bufferNo)
        {
            int lengthOfBuffer = GetSizeOfBuffer();
            // Widening to long before multiplying keeps large offsets from overflowing int. For
            // example, block 600000 times 4096 bytes is 2,457,600,000.
            return bufferNo * (long)lengthOfBuffer;
        }
    }
}
