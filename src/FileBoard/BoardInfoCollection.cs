/*
 * Persists the list of boards as one serialized file under the user's local application-data
 * folder. Load opens that file and tries BinaryFormatter, then SoapFormatter, both limited by a
 * binder to the expected types. It returns an empty collection when neither formatter succeeds.
 * Save always writes binary. The ISerializable code stores the whole list under the single key
 * BoardList, which the deserialization constructor copies into a fresh list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;

namespace FileBoard
{
    [Serializable]
    public class BoardInfoCollection : ISerializable
    {
        private ArrayList m_boardList;

        /// <summary>
        /// Allows only the collection, BoardInfo, ArrayList and Color, matched by full type name
        /// with the assembly name ignored. Any other name throws SerializationException, which Load
        /// treats as a failed read.
        /// </summary>
        private sealed class BoardTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(BoardInfoCollection).FullName)
                {
                    return typeof(BoardInfoCollection);
                }
                if (typeName == typeof(BoardInfo).FullName)
                {
                    return typeof(BoardInfo);
                }
                if (typeName == typeof(ArrayList).FullName)
                {
                    return typeof(ArrayList);
                }
                if (typeName == typeof(Color).FullName)
                {
                    return typeof(Color);
                }
                throw new SerializationException("Unexpected type in board data: " + typeName);
            }
        }

        public static BoardInfoCollection Load()
        {
            BoardInfoCollection collection;
            // Save builds the same path, so both must change together or saved boards will not be
            // found.
            string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"BRIRITO Factory\FileBoard\DB1.0"), "bsdb.xml");
            FileStream serializationStream = null;
            try
            {
                // OpenOrCreate makes an empty file when none exists; deserializing it fails and
                // the method ends with an empty collection. Only a failure to open the file
                // returns null.
                serializationStream = new FileStream(path, FileMode.OpenOrCreate);
            }
            catch (Exception)
            {
                return null;
            }
            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new BoardTypeBinder();
            try
            {
                collection = (BoardInfoCollection) formatter.Deserialize(serializationStream);
            }
            catch (Exception)
            {
                formatter = new SoapFormatter();
                formatter.Binder = new BoardTypeBinder();
                // The binary attempt has already moved the stream position, so the SOAP attempt
                // rewinds to the start.
                serializationStream.Seek(0L, SeekOrigin.Begin);
                try
                {
                    collection = (BoardInfoCollection) formatter.Deserialize(serializationStream);
                }
                catch (Exception)
                {
                    collection = null;
                }
            }
            serializationStream.Close();
            if (collection == null)
            {
                collection = new BoardInfoCollection();
            }
            return collection;
        }

        /// <summary>
        /// Goes through the Items setter, which copies the stored list's elements into the new
        /// m_boardList.
        /// </summary>
        protected BoardInfoCollection(SerializationInfo info, StreamingContext context)
        {
            this.m_boardList = new ArrayList();
            this.Items = (ArrayList) info.GetValue("BoardList", typeof(ArrayList));
        }

        public BoardInfoCollection()
        {
            this.m_boardList = new ArrayList();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("BoardList", this.m_boardList);
        }

        public void Save()
        {
            FileStream serializationStream = null;
            string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"BRIRITO Factory\FileBoard\DB1.0"), "bsdb.xml");
            try
            {
                serializationStream = new FileStream(path, FileMode.OpenOrCreate);
            }
            catch (Exception)
            {
                return;
            }
            BinaryFormatter formatter = new BinaryFormatter();
            // Truncates first, because OpenOrCreate keeps existing bytes and a shorter output
            // would otherwise leave stale data at the end.
            serializationStream.SetLength(0L);
            formatter.Serialize(serializationStream, this);
            serializationStream.Close();
        }

        // Properties
        public ArrayList Items
        {
            get
            {
                return this.m_boardList;
            }
            // Copies element by element into the existing list instead of replacing it, so a
            // reference taken earlier from the getter sees the new contents. value must not be
            // null.
            set
            {
                this.m_boardList.Clear();
                int count = value.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_boardList.Add(value[i]);
                }
            }
        }
    }
}
