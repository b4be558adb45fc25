/*
 * Builds and parses the command packet exchanged over the network. GetBinary serializes a whole
 * NetworkCommand with BinaryFormatter behind an 8-byte length prefix. PutBinary checks that prefix
 * against the buffer size, deserializes through NetworkCommandBinder, which admits only the listed
 * packet types plus ArrayList, and copies the received fields into the current instance.
 * PutBinaryForThroughputData reads a different, hand-built layout: the same prefix, a 4-byte error
 * code, then repeated length-prefixed byte blocks. Each item collection derives from
 * CollectionRoot, which keeps its members in an untyped ArrayList that the typed indexers cast on
 * access.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace RenveLin
{
    #region 送信データのフォーマット：
    //   |<---------------------ここからBinary化して送る------------------->|
    //   |byte[]                 |NetworkCommand                             |
    //   |long                   |byte[]                                     |
    //   | 8byte(データサイズ）  | ConnectID            ( 8byte通信のみでやりとりするグローバルID) |
    //   |                       | Command              ( string) コマンドIDはstring化して戻す    | 
    //   |                       | ArgumentList         ( string[] ) 必要に応じての変数群  |
    //   |                       | ErrorList            ( string[] ) 必要に応じての変数群  |
    #endregion

    #region 通信用小データの構造定義
    #region 汎用パケット
    /// <summary>
    /// 汎用パケット
    /// </summary>
    [Serializable]
    public class ArgumentItem
    {
        public string Argument { set; get; } = string.Empty;
    }
    /// <summary>
    /// 汎用パケットの配列
    /// </summary>
    [Serializable]
    public class ArgumentItems : CollectionRoot
    {
        /// <summary>
        /// The getter casts on read, so an element of another type placed through Member throws
        /// InvalidCastException here.
        /// </summary>
        public ArgumentItem this[int index]
        {
            get { return (ArgumentItem)ObjListMembers[index]; }
            set { ObjListMembers[index] = (ArgumentItem)value; }
        }
        /// <summary>
        /// Returns the new element's index, as ArrayList.Add does; a null element is accepted.
        /// </summary>
        public int Add(ArgumentItem newObj) { return ObjListMembers.Add(newObj); }
        public void Insert(int index, ArgumentItem newObj) { ObjListMembers.Insert(index, newObj); }
        public void RemoveAt(int index) { ObjListMembers.RemoveAt(index); }
    }
    #endregion

    #region 返り値パケット
    /// <summary>
    /// 返り値パケット
    /// </summary>
    [Serializable]
    public class ReturnItem
    {
        public string ReturnValue { set; get; } = string.Empty;
    }
    /// <summary>
    /// 返り値パケットの配列
    /// </summary>
    [Serializable]
    public class ReturnItems : CollectionRoot
    {
        public ReturnItem this[int index]
        {
            get { return (ReturnItem)ObjListMembers[index]; }
            set { ObjListMembers[index] = (ReturnItem)value; }
        }
        public int Add(ReturnItem newObj) { return ObjListMembers.Add(newObj); }
        public void Insert(int index, ReturnItem newObj) { ObjListMembers.Insert(index, newObj); }
        public void RemoveAt(int index) { ObjListMembers.RemoveAt(index); }
    }
    #endregion

    #region バイト配列
    /// <summary>
    /// バイト配列パケット
    /// </summary>
    [Serializable]
    public class BufferItem
    {
        /// <summary>
        /// No initializer, so Buffer is null until it is set.
        /// </summary>
        public byte[] Buffer { set; get; }
    }
    /// <summary>
    /// バイト配列パケットの配列
    /// </summary>
    [Serializable]
    public class BufferItems : CollectionRoot
    {
        public BufferItem this[int index]
        {
            get { return (BufferItem)ObjListMembers[index]; }
            set { ObjListMembers[index] = (BufferItem)value; }
        }
        public int Add(BufferItem newObj) { return ObjListMembers.Add(newObj); }
        public void Insert(int index, BufferItem newObj) { ObjListMembers.Insert(index, newObj); }
        public void RemoveAt(int index) { ObjListMembers.RemoveAt(index); }
    }
    #endregion

    #region エラーパケット
    /// <summary>
    /// 挙動エラーパケット
    /// </summary>
    [Serializable]
    public class ErrorItem
    {
        /// <summary>
        /// エラー値の指定
        /// </summary>
        public long ErrorID { set; get; }
        /// <summary>
        /// エラー値の実際のメッセージ
        /// </summary>
        public string Message { set; get; } = string.Empty;
        /// <summary>
        /// エラー値の詳細メッセージ
        /// </summary>
        public string Detail { set; get; } = string.Empty;
    }
    /// <summary>
    /// ErrorPacketの配列
    /// </summary>
    [Serializable]
    public class ErrorItems : CollectionRoot
    {
        public ErrorItem this[int index]
        {
            get { return (ErrorItem)ObjListMembers[index]; }
            set { ObjListMembers[index] = (ErrorItem)value; }
        }
        public int Add(ErrorItem newObj) { return ObjListMembers.Add(newObj); }
        public void Insert(int index, ErrorItem newObj) { ObjListMembers.Insert(index, newObj); }
        public void RemoveAt(int index) { ObjListMembers.RemoveAt(index); }
    }
    #endregion

    #endregion

    #region 通信用大データパケット構造定義
    /// <summary>
    /// Every type in the object graph carries [Serializable], because BinaryFormatter throws on a
    /// type without it.
    /// </summary>
    [Serializable]
    public class NetworkCommand
    {
        /// <summary>
        /// 一意に決まるPC-DS50の通信用ID（通信プロトコル側だけが意味を持つ
        /// </summary>
        public long ConnectID { get; set; }
        /// <summary>
        /// 送りたい命令 例：「BRAROLIX_ConnectHardware=100」
        /// </summary>
        public string Command { get; set; } = string.Empty;
        /// <summary>
        /// パケット変換前の追加引数リスト
        /// </summary>
        public ArgumentItems ArgumentItemList { get; set; } = new ArgumentItems();
        /// <summary>
        /// パケット変換前の返り値リスト
        /// </summary>
        public ReturnItems ReturnItemList { get; set; } = new ReturnItems();
        /// <summary>
        /// パケット変換前のバイト配列リスト
        /// </summary>
        public BufferItems BufferItemList { get; set; } = new BufferItems();
        /// <summary>
        /// パケット変換前のエラー値リスト
        /// </summary>
        public ErrorItems ErrorItemList { get; set; } = new ErrorItems();

        #region バイナリ取得（送信時）
        /// <summary>
        /// バイナリの取得
        /// </summary>
        /// <param name="bytes"></param>byte配列列
        /// <returns></returns>成否
        public int GetBinary(out byte[] bytes)
        {
            // Serialization starts at offset 8 so the length can be filled in afterwards;
            // MemoryStream fills the skipped bytes with zeros.
            using (MemoryStream memStream = new MemoryStream())
            {
                memStream.Position = 8;
                BinaryFormatter binFormatter = new BinaryFormatter();
                binFormatter.Serialize(memStream, this);

                //先頭８バイトに全体長を格納
                memStream.Position = 0;
                // Counts only the payload, not the prefix: a 300-byte payload gives a 308-byte
                // array whose first 8 bytes hold 300 as a long in machine byte order.
                byte[] byteLength = BitConverter.GetBytes(memStream.Length-8);
                memStream.Write(byteLength, 0, byteLength.Length);

                bytes = memStream.ToArray();
            }
            // Always returns 0; a serialization failure surfaces as an exception instead.
            return 0;
        }
        #endregion

        #region バイナリ書き込み（受信時：Object or ArraySegmentへ）
        /// <summary>
        /// (受信時)パケット変換前データに変換
        /// </summary>
        /// <param name="bytes"></param>パケットデータ
        /// <returns></returns>成否
        public int PutBinary(byte[] bytes)
        {
            // Returns 0 on success, -1 when the prefix disagrees with the buffer size, and -2 on
            // any exception, including a type rejected by NetworkCommandBinder.
            int result = 0;
            // オブジェクトをデシリアライズ
            try
            {
                using (MemoryStream memStream = new MemoryStream(bytes))
                {
                    memStream.Position = 0;
                    byte[] byteLength = new byte[8];
                    memStream.Read(byteLength, 0, byteLength.Length);
                    // Adds the 8 prefix bytes back so the value can be compared with the whole
                    // buffer. A buffer with extra trailing bytes, or one cut short, gets -1 and is
                    // not deserialized.
                    long existingLength = BitConverter.ToInt64(byteLength, 0)+8;

                    if (memStream.Length == existingLength)
                    {
                        memStream.Position = 8;
                        BinaryFormatter binFormatter = new BinaryFormatter();
                        binFormatter.Binder = new NetworkCommandBinder();
                        // The result is a separate instance whose fields are copied into this one,
                        // so existing references to this object see the new data. A property added
                        // to the class must also be added to this list, or its value is dropped on
                        // receive.
                        NetworkCommand receiveData = (NetworkCommand)binFormatter.Deserialize(memStream);
                        ArgumentItemList = receiveData.ArgumentItemList;
                        BufferItemList = receiveData.BufferItemList;
                        Command = receiveData.Command;
                        ConnectID = receiveData.ConnectID;
                        ErrorItemList = receiveData.ErrorItemList;
                        ReturnItemList = receiveData.ReturnItemList;

                    }
                    else
                    {
                        result = -1;
                    }
                }
            }
            catch (Exception)
            {
                result = -2;
            }
            return result;
        }
        /// <summary>
        /// (受信時)パケット変換前データに変換(ArraySegment用
        /// </summary>
        /// <param name="bytes"></param>パケットデータ
        /// <returns></returns>成否
        public int PutBinaryForThroughputData(byte[] bytes)
        {
            /// 通常のByte配列に変換
            int result = 0;
            try
            {
                // Reads the same 8-byte length header as PutBinary; a buffer shorter than 8 bytes
                // throws here, and the method returns -2.
                long existingLength = BitConverter.ToInt64(bytes, 0)+8;

                if (bytes.Length == existingLength)
                {
                    int position = 8;
                    // ErrorCodeを含む先頭４バイトは別取得
                    int errorCode = BitConverter.ToInt32(bytes, position);
                    // 返り値にerrCodeを加える
                    ReturnItem ret = new ReturnItem();
                    // Appends the error code as decimal text to ReturnItemList without clearing
                    // it, so a second call on the same object adds a second code.
                    ret.ReturnValue = errorCode.ToString();
                    this.ReturnItemList.Add(ret);
                    position += 4;

                    // 各データの構造は
                    // データの保持長（4byte) | データ
                    // の繰り返し
                    while (bytes.Length > position)
                    {
                        // Trace: 19 bytes holding prefix 11, error code 0, then length 3 and three
                        // data bytes produce one 3-byte BufferItem and end at position 19. A block
                        // length larger than what remains makes BlockCopy throw, and a negative
                        // one makes the allocation throw. Either case returns -2, but blocks
                        // already added stay in the list.
                        int dataLength = BitConverter.ToInt32(bytes, position);
                        position += 4;
                        byte[] data = new byte[dataLength];
                        Buffer.BlockCopy(bytes, position, data, 0, dataLength);
                        position += dataLength;
                        BufferItem buf = new BufferItem();
                        buf.Buffer = data;
                        this.BufferItemList.Add(buf);
                    }
                }
                else
                {
                    result = -1;
                }
            }
            catch (Exception)
            {
                result = -2;
            }
            return result;
        }
        #endregion

        
    }

    /// <summary>
    /// 受信データのデシリアライズで許可する型を限定する
    /// </summary>
    internal sealed class NetworkCommandBinder : SerializationBinder
    {
        /// <summary>
        /// Exact list of packet types accepted from this assembly. A new serializable member type
        /// must be added here, or packets containing it fail to deserialize.
        /// </summary>
        private static readonly Type[] PacketTypes =
        {
            typeof(NetworkCommand),
            typeof(ArgumentItem),
            typeof(ArgumentItems),
            typeof(ReturnItem),
            typeof(ReturnItems),
            typeof(BufferItem),
            typeof(BufferItems),
            typeof(ErrorItem),
            typeof(ErrorItems),
            typeof(CollectionRoot)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Assembly ownAssembly = typeof(NetworkCommand).Assembly;
            // Compares only the simple assembly name, ignoring version, culture and key token, so
            // sender and receiver need not share an assembly version.
            if (new AssemblyName(assemblyName).Name == ownAssembly.GetName().Name)
            {
                foreach (Type packetType in PacketTypes)
                {
                    if (packetType.FullName == typeName)
                    {
                        return packetType;
                    }
                }
            }
            else if (typeName == typeof(ArrayList).FullName)
            {
                // ArrayList is accepted from another assembly because CollectionRoot stores its
                // members in one. Any other name reaches the throw below, which PutBinary reports
                // as -2.
                return typeof(ArrayList);
            }
            throw new SerializationException("Type not allowed: " + typeName);
        }
    }
    #endregion

    #region CollectionRoot(共通演算）
    /// <summary>
    /// Public Collection for member object
    /// </summary>
    [Serializable]
    public class CollectionRoot : System.Collections.ICollection
    {
        /// <summary>
        /// Object Collection Member (Common Member)
        /// </summary>
        protected ArrayList ObjListMembers { get; set; } = new ArrayList();

        /// <summary>
        /// Global Member
        /// </summary>
        public System.Collections.ArrayList Member
        {
            // Returns the live list, not a copy, so changes made through Member bypass the typed
            // Add and indexer casts.
            get { return ObjListMembers; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CollectionRoot()
        { }

        /// <summary>
        /// 配列コピー
        /// </summary>
        /// <param name="a">配列</param>
        /// <param name="index">インデックス</param>
        public void CopyTo(Array a, int index)
        {
            ObjListMembers.CopyTo(a, index);
        }

        /// <summary>
        /// 格納されている配列の数を返します
        /// </summary>
        public int Count
        {
            get { return ObjListMembers.Count; }
        }

        /// <summary>
        /// Object(目的インスタンス)
        /// </summary>
        public object SyncRoot
        {
            // The collection is its own SyncRoot and IsSynchronized is false: nothing here takes a
            // lock, so concurrent users must lock on SyncRoot themselves.
            get { return this; }
        }

        /// <summary>
        /// ICollection.IsSynchronized 
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// ICollection.GetEnumerator 
        /// </summary>
        /// <returns> IEnumerator </returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The ArrayList enumerator throws InvalidOperationException if the list changes during
            // enumeration.
            return ObjListMembers.GetEnumerator();
        }

        /// <summary>
        /// データの消去
        /// </summary>
        public virtual void Clear()
        {
            // Virtual so a derived collection can override it; the base version only empties the
            // list.
            ObjListMembers.Clear();
        }
    }
    #endregion
}
