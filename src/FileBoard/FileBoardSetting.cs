/*
 * Holds the program's preferences: the library window's size, position, columns, sort and view,
 * plus expiration options, the splash flag, and the stored user name and license key. They are
 * read and written as one file beside the board data. The parameterless constructor supplies
 * defaults. LoadSetting returns a deserialized instance when the file can be read and a default
 * one otherwise, trying BinaryFormatter first and SoapFormatter second. GetObjectData and the
 * protected constructor pair each field with a string key, so the two lists must stay in step.
 * SaveSetting always writes binary over the whole file.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace FileBoard
{
    [Serializable]
    public class FileBoardSetting : ISerializable
    {
        // Fields
        private uint m_lastBoardID;
        private Point m_libraryLocation;
        /// <summary>
        /// Paired with m_expirationNum as a unit and a count; the defaults are ExpirationUnit.NONE
        /// and 0.
        /// </summary>
        private LibrarySettings.ExpirationUnit m_expirationUnit;
        private int m_expirationNum;
        private int m_libraryHeight;
        private int m_libraryWidth;
        private int m_libColWidthName;
        private int m_libColWidthLastAccessed;
        private int m_libColWidthNumFiles;
        private SortOrder m_libSortOrder;
        /// <summary>
        /// Index of the column the library list is sorted by, read together with m_libSortOrder; it
        /// is 0 by default, with no sort order.
        /// </summary>
        private int m_libColSorted;
        /// <summary>
        /// Display positions of the three library columns. The defaults 0, 1 and 2 show Name,
        /// LastAccessed and NumFiles in that order.
        /// </summary>
        private int m_libColDIxName;
        private int m_libColDIxLastAccessed;
        private int m_libColDIxNumFiles;
        private View m_libView;
        private FormWindowState m_libWindowState;
        private bool m_libShowIcon;
        private bool m_libShowLastAccessed;
        private bool m_libShowNumFiles;
        private bool m_showMessageAutoDel;
        private bool m_libShowSplashWindow;
        /// <summary>
        /// Both start as null; LicenseDlg fills them after a successful check and saves the
        /// setting.
        /// </summary>
        private string m_userName;
        private string m_licenseKey;

        // Methods
        protected FileBoardSetting(SerializationInfo info, StreamingContext context)
        {
            // Every key read here is written by GetObjectData. A missing key makes the Get call
            // throw, LoadSetting catches that, and the whole setting falls back to defaults. A new
            // field therefore needs its key in both places.
            this.m_lastBoardID = info.GetUInt32("LastBoardID");
            this.m_expirationUnit = (LibrarySettings.ExpirationUnit) info.GetValue("ExpirationUnit", typeof(LibrarySettings.ExpirationUnit));
            this.m_expirationNum = info.GetInt32("ExpirationNum");
            this.m_showMessageAutoDel = info.GetBoolean("ShowMessageAutoDel");
            this.m_libraryHeight = info.GetInt32("LibraryHeight");
            this.m_libraryWidth = info.GetInt32("LibraryWidth");
            this.m_userName = info.GetString("UserName");
            // Enum and struct values are fetched with GetValue and cast, because SerializationInfo
            // has no typed getter for them.
            this.m_libraryLocation = (Point) info.GetValue("LibraryLocation", typeof(Point));
            this.m_libColWidthName = info.GetInt32("LibColWidthName");
            this.m_libColWidthLastAccessed = info.GetInt32("LibColWidthLastAccessed");
            this.m_libColWidthNumFiles = info.GetInt32("LibColWidthNumFiles");
            this.m_libColSorted = info.GetInt32("LibColSorted");
            this.m_libSortOrder = (SortOrder) info.GetValue("LibSortOrder", typeof(SortOrder));
            this.m_libShowIcon = info.GetBoolean("LibShowIcon");
            this.m_libShowLastAccessed = info.GetBoolean("LibShowLastAccessed");
            this.m_libShowNumFiles = info.GetBoolean("LibShowNumFiles");
            this.m_licenseKey = info.GetString("LicenseKey");
            this.m_libColDIxName = info.GetInt32("LibColDisplayIndexName");
            this.m_libColDIxLastAccessed = info.GetInt32("LibColDisplayIndexLastAccessed");
            this.m_libColDIxNumFiles = info.GetInt32("LibColDisplayIndexNumFiles");
            this.m_libView = (View) info.GetValue("LibView", typeof(View));
            this.m_libWindowState = (FormWindowState) info.GetValue("LibWindowState", typeof(FormWindowState));
            // Goes through the property, which stores into m_libShowSplashWindow just like the
            // direct field assignments above.
            this.LibShowSplashWindow = info.GetBoolean("LibShowSplashWindow");
        }

        /// <summary>
        /// These defaults apply on a first run and whenever the file cannot be read.
        /// </summary>
        public FileBoardSetting()
        {
            // LastBoardID starts at uint.MaxValue, 4294967295.
            this.m_lastBoardID = uint.MaxValue;
            this.m_expirationUnit = LibrarySettings.ExpirationUnit.NONE;
            this.m_expirationNum = 0;
            this.m_showMessageAutoDel = true;
            this.m_libraryHeight = 481;
            // Evaluates to 382 pixels, with a height of 481 and a window location of (25, 100).
            this.m_libraryWidth = 510 - 128;
            this.m_libraryLocation = new Point(25, 100);
            this.m_libColWidthName = 140;
            this.m_libColWidthLastAccessed = 120;
            this.m_libColWidthNumFiles = 110;
            this.m_libSortOrder = SortOrder.None;
            this.m_libColSorted = 0;
            this.m_libShowIcon = true;
            this.m_libShowLastAccessed = true;
            this.m_libShowNumFiles = true;
            this.m_libColDIxName = 0;
            this.m_libColDIxLastAccessed = 1;
            this.m_libColDIxNumFiles = 2;
            this.m_libView = View.Details;
            this.m_libWindowState = FormWindowState.Normal;
            this.m_libShowSplashWindow = true;
            this.m_userName = null;
            this.m_licenseKey = null;
        }

        /// <summary>
        /// Values are written in a fixed order but read back by key name, so only the key strings
        /// must match the protected constructor.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("LastBoardID", this.m_lastBoardID);
            info.AddValue("ExpirationUnit", this.m_expirationUnit);
            info.AddValue("ExpirationNum", this.m_expirationNum);
            info.AddValue("ShowMessageAutoDel", this.m_showMessageAutoDel);
            info.AddValue("LibraryHeight", this.m_libraryHeight);
            info.AddValue("LibraryWidth", this.m_libraryWidth);
            info.AddValue("UserName", this.m_userName);
            info.AddValue("LibraryLocation", this.m_libraryLocation);
            info.AddValue("LibColWidthName", this.m_libColWidthName);
            info.AddValue("LibColWidthLastAccessed", this.m_libColWidthLastAccessed);
            info.AddValue("LibColWidthNumFiles", this.m_libColWidthNumFiles);
            info.AddValue("LibColSorted", this.m_libColSorted);
            info.AddValue("LibSortOrder", this.m_libSortOrder);
            info.AddValue("LibShowIcon", this.m_libShowIcon);
            info.AddValue("LibShowLastAccessed", this.m_libShowLastAccessed);
            info.AddValue("LibShowNumFiles", this.m_libShowNumFiles);
            info.AddValue("LicenseKey", this.m_licenseKey);
            info.AddValue("LibColDisplayIndexName", this.m_libColDIxName);
            info.AddValue("LibColDisplayIndexLastAccessed", this.m_libColDIxLastAccessed);
            info.AddValue("LibColDisplayIndexNumFiles", this.m_libColDIxNumFiles);
            info.AddValue("LibView", this.m_libView);
            info.AddValue("LibWindowState", this.m_libWindowState);
            info.AddValue("LibShowSplashWindow", this.m_libShowSplashWindow);
        }

        /// <summary>
        /// Uses the same folder as the board data file, with the file name setting.xml; LoadSetting
        /// and SaveSetting both read it.
        /// </summary>
        private static string SettingPath
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"BRIRITO Factory\FileBoard\DB1.0"), "setting.xml");
            }
        }

        /// <summary>
        /// Never returns null: a missing file, an unopenable file, or contents neither formatter
        /// can read all give a new default instance.
        /// </summary>
        public static FileBoardSetting LoadSetting()
        {
            FileBoardSetting setting;
            FileStream serializationStream = null;
            try
            {
                // FileMode.Open fails when the file does not exist, so a first run gets defaults
                // without creating a file; only SaveSetting creates it.
                serializationStream = new FileStream(SettingPath, FileMode.Open);
            }
            catch (Exception)
            {
                return new FileBoardSetting();
            }
            IFormatter formatter = new BinaryFormatter();
            try
            {
                setting = (FileBoardSetting) formatter.Deserialize(serializationStream);
            }
            catch (Exception)
            {
                // The binary attempt has already moved the stream position, so the stream is
                // rewound before trying SOAP.
                formatter = new SoapFormatter();
                serializationStream.Seek(0L, SeekOrigin.Begin);
                try
                {
                    setting = (FileBoardSetting) formatter.Deserialize(serializationStream);
                }
                catch (Exception)
                {
                    setting = null;
                }
            }
            serializationStream.Close();
            if (setting == null)
            {
                setting = new FileBoardSetting();
            }
            return setting;
        }

        /// <summary>
        /// If the file cannot be opened, the method returns without saving and without reporting
        /// anything.
        /// </summary>
        public void SaveSetting()
        {
            FileStream serializationStream = null;
            try
            {
                serializationStream = new FileStream(SettingPath, FileMode.OpenOrCreate);
            }
            catch (Exception)
            {
                return;
            }
            BinaryFormatter formatter = new BinaryFormatter();
            // Truncates first, because OpenOrCreate keeps existing bytes and a shorter output
            // would leave old data at the end.
            serializationStream.SetLength(0L);
            formatter.Serialize(serializationStream, this);
            serializationStream.Close();
        }

        // Properties
        public uint LastBoardID
        {
            // Saved under the key LastBoardID; a new setting starts at uint.MaxValue.
            get
            {
                return this.m_lastBoardID;
            }
            set
            {
                this.m_lastBoardID = value;
            }
        }

        /// <summary>
        /// Saved under the key ExpirationUnit and read together with ExpirationNum; the default is
        /// NONE.
        /// </summary>
        public LibrarySettings.ExpirationUnit ExpirationUnit
        {
            get
            {
                return this.m_expirationUnit;
            }
            set
            {
                this.m_expirationUnit = value;
            }
        }

        public int ExpirationNum
        {
            get
            {
                return this.m_expirationNum;
            }
            set
            {
                this.m_expirationNum = value;
            }
        }

        /// <summary>
        /// Saved under ShowMessageAutoDel and true by default.
        /// </summary>
        public bool ShowMessageAutoDel
        {
            get
            {
                return this.m_showMessageAutoDel;
            }
            set
            {
                this.m_showMessageAutoDel = value;
            }
        }

        /// <summary>
        /// Height and width default to 481 and 382 pixels and are saved under LibraryHeight and
        /// LibraryWidth.
        /// </summary>
        public int LibraryHeight
        {
            get
            {
                return this.m_libraryHeight;
            }
            set
            {
                this.m_libraryHeight = value;
            }
        }

        public int LibraryWidth
        {
            get
            {
                return this.m_libraryWidth;
            }
            set
            {
                this.m_libraryWidth = value;
            }
        }

        /// <summary>
        /// Saved whole as a Point under LibraryLocation; the default is (25, 100).
        /// </summary>
        public Point LibraryLocation
        {
            get
            {
                return this.m_libraryLocation;
            }
            set
            {
                this.m_libraryLocation = value;
            }
        }

        /// <summary>
        /// The column widths default to 140, 120 and 110 for the name, last-accessed and file-count
        /// columns.
        /// </summary>
        public int LibColWidthName
        {
            get
            {
                return this.m_libColWidthName;
            }
            set
            {
                this.m_libColWidthName = value;
            }
        }

        public int LibColWidthLastAccessed
        {
            get
            {
                return this.m_libColWidthLastAccessed;
            }
            set
            {
                this.m_libColWidthLastAccessed = value;
            }
        }

        public int LibColWidthNumFiles
        {
            get
            {
                return this.m_libColWidthNumFiles;
            }
            set
            {
                this.m_libColWidthNumFiles = value;
            }
        }

        /// <summary>
        /// Defaults to SortOrder.None, with LibColSorted at 0.
        /// </summary>
        public SortOrder LibSortOrder
        {
            get
            {
                return this.m_libSortOrder;
            }
            set
            {
                this.m_libSortOrder = value;
            }
        }

        public int LibColSorted
        {
            get
            {
                return this.m_libColSorted;
            }
            set
            {
                this.m_libColSorted = value;
            }
        }

        /// <summary>
        /// The three column-visibility flags all default to true.
        /// </summary>
        public bool LibShowIcon
        {
            get
            {
                return this.m_libShowIcon;
            }
            set
            {
                this.m_libShowIcon = value;
            }
        }

        public bool LibShowLastAccessed
        {
            get
            {
                return this.m_libShowLastAccessed;
            }
            set
            {
                this.m_libShowLastAccessed = value;
            }
        }

        public bool LibShowNumFiles
        {
            get
            {
                return this.m_libShowNumFiles;
            }
            set
            {
                this.m_libShowNumFiles = value;
            }
        }

        /// <summary>
        /// The properties and their serialization keys spell out DisplayIndex, while the backing
        /// fields use the shorter DIx form.
        /// </summary>
        public int LibColDisplayIndexName
        {
            get
            {
                return this.m_libColDIxName;
            }
            set
            {
                this.m_libColDIxName = value;
            }
        }

        public int LibColDisplayIndexLastAccessed
        {
            get
            {
                return this.m_libColDIxLastAccessed;
            }
            set
            {
                this.m_libColDIxLastAccessed = value;
            }
        }

        public int LibColDisplayIndexNumFiles
        {
            get
            {
                return this.m_libColDIxNumFiles;
            }
            set
            {
                this.m_libColDIxNumFiles = value;
            }
        }

        /// <summary>
        /// Defaults to View.Details.
        /// </summary>
        public View LibView
        {
            get
            {
                return this.m_libView;
            }
            set
            {
                this.m_libView = value;
            }
        }

        /// <summary>
        /// Defaults to FormWindowState.Normal.
        /// </summary>
        public FormWindowState LibWindowState
        {
            get
            {
                return this.m_libWindowState;
            }
            set
            {
                this.m_libWindowState = value;
            }
        }

        /// <summary>
        /// Saved under LibShowSplashWindow and true by default.
        /// </summary>
        public bool LibShowSplashWindow
        {
            get
            {
                return this.m_libShowSplashWindow;
            }
            set
            {
                this.m_libShowSplashWindow = value;
            }
        }

        /// <summary>
        /// Written by LicenseDlg after a successful check; it is null until then.
        /// </summary>
        public string UserName
        {
            get
            {
                return this.m_userName;
            }
            set
            {
                this.m_userName = value;
            }
        }

        /// <summary>
        /// Set together with UserName and saved in the same SaveSetting call from LicenseDlg.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                return this.m_licenseKey;
            }
            set
            {
                this.m_licenseKey = value;
            }
        }
    }
}
