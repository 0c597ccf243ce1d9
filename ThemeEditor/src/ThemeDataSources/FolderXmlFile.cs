using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using gd=System.Globalization;
using sec=System.Security;
using ThemeDataModel;

namespace ThemeDataSources
{
   /// <summary>
   /// FolderXmlFile the data source which supports loading from the folder contents into a 
   /// structure, and saving back the contents of the folder structure
   /// </summary>
   public class FolderXmlFile:DataSource
   {
      /// <summary>
      /// Name of the xml theme file
      /// </summary>
      public const string ThemeXmlFileName="theme.xml";

      /// <summary>
      /// Gets the base directory of the theme.
      /// </summary>
      /// <value>The base directory.</value>
      public DirectoryInfo BaseDirectory { get; protected set; }

      /// <summary>
      /// Gets the Xml file that contains the theme.
      /// </summary>
      /// <value>The Xml file.</value>
      protected FileInfo ThemeXmlFile { get; private set; }

      /// <summary>
      /// Initializes a new instance of the <see cref="FolderXmlFile"/> class.
      /// </summary>
      /// <param name="name">The name.</param>
      public FolderXmlFile(string name):this(new DirectoryInfo(name)){}

      /// <summary>
      /// Initializes a new instance of the <see cref="FolderXmlFile"/> class.
      /// </summary>
      /// <param name="name">The name.</param>
      public FolderXmlFile(DirectoryInfo name):this(name, false) {}

      /// <summary>
      /// Every stream handed out by GetItem is kept here so that Close can close it. Entries are
      /// never removed.
      /// </summary>
      Collection<Stream> openStreams=new Collection<Stream>();

      /// <summary>
      /// Initializes a new instance of the <see cref="FolderXmlFile"/> class.
      /// </summary>
      /// <param name="name">The name.</param>
      /// <param name="create">if set to <c>true</c> [create].</param>
      public FolderXmlFile(DirectoryInfo name, bool create)
      {
         BaseDirectory=name;
         // CreateFolder is virtual and called from this constructor, so an override runs before
         // the derived constructor body. Derived fields assigned only in that body are still unset
         // at that point. DirectoryInfo.Create does nothing if the folder already exists.
         if(create) CreateFolder(name);
         ThemeXmlFile=new FileInfo(BaseDirectory.FullName+Path.DirectorySeparatorChar+ThemeXmlFileName);
      }

      /// <summary>
      /// Creates the folder.
      /// </summary>
      /// <param name="name">The name.</param>
      protected virtual void CreateFolder(DirectoryInfo name)
      {
         name.Create();
      }

      /// <summary>
      /// Gets the currently stored theme
      /// </summary>
      /// <returns>Theme</returns>
      public override Theme LoadTheme()
      {
         try
         {
            using(TextReader reader=new StreamReader(ThemeXmlFile.FullName))
            {
               XmlSerializer deserializer=new XmlSerializer(typeof(Theme));
               return (Theme)deserializer.Deserialize(reader);
            }
         }
         catch(DirectoryNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(FileNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(sec.SecurityException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(IOException e)
         {
            throw new DataIOException("Read failed", e);
         }
         catch(InvalidOperationException e)
         {
            // This is the base exception type, which Preview catches to retry. A file that does
            // not deserialize lands here rather than in DataIOException.
            throw new ThemeDataSourceException("Corrupt or invalid file", e);
         }
      }

      /// <summary>
      /// Loads the master theme.
      /// </summary>
      /// <returns></returns>
      public override MasterTheme LoadMasterTheme()
      {
         try
         {
            MasterTheme masterThm;
            using(TextReader reader=new StreamReader(ThemeXmlFile.FullName))
            {
               XmlSerializer deserializer=new XmlSerializer(typeof(MasterTheme));
               masterThm=(MasterTheme)deserializer.Deserialize(reader);
            }
            // Post-load processing runs only after a successful deserialization. Its IO or
            // InvalidOperation exceptions are mapped by the handlers below as well.
            new ThemeEditor.HandleDataHelper(masterThm).updateOnload();

            return masterThm;
         }
         catch(DirectoryNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(FileNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(sec.SecurityException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(IOException e)
         {
            throw new DataIOException("Read failed", e);
         }
         catch(InvalidOperationException e)
         {
            // Preview relies on this base type to fall back to LoadTheme when the file holds a
            // single Theme instead of a MasterTheme.
            throw new ThemeDataSourceException("Corrupt or invalid file", e);
         }
      }

      /// <summary>
      /// Save the theme and all its data and resources
      /// </summary>
      /// <param name="theme">Data of the theme to store</param>
      public override void SaveTheme(Theme theme)
      {
         try
         {
            // The caller's theme is modified, so the stored name always equals the folder name
            // that Name returns.
            theme.name=this.BaseDirectory.Name;
            // StreamWriter(path) creates the file or truncates an existing one.
            using(TextWriter writer=new StreamWriter(ThemeXmlFile.FullName))
            {
               XmlSerializer serializer=new XmlSerializer(typeof(Theme));
               serializer.Serialize(writer, theme);
            }
         }
         catch(sec.SecurityException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(UnauthorizedAccessException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(DirectoryNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(PathTooLongException e)
         {
            throw new ThemeNotFoundException("Path name too long", e);
         }
         catch(IOException e)
         {
            throw new DataIOException("Read failed", e);
         }
      }

      /// <summary>
      /// Save the data source and its data
      /// </summary>
      /// <param name="masterThm">Data of the theme to store</param>
      public override void SaveTheme(MasterTheme masterThm)
      {
         try
         {
            foreach(var theme in masterThm.themes)
            {
               // Every theme in the set receives the same folder name.
               theme.name=this.BaseDirectory.Name;
            }
            using(TextWriter writer=new StreamWriter(ThemeXmlFile.FullName))
            {
               XmlSerializer serializer=new XmlSerializer(typeof(MasterTheme));
               serializer.Serialize(writer, masterThm);
            }
         }
         catch(sec.SecurityException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(UnauthorizedAccessException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(DirectoryNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(PathTooLongException e)
         {
            throw new ThemeNotFoundException("Path name too long", e);
         }
         catch(IOException e)
         {
            throw new DataIOException("Read failed", e);
         }
      }

      /// <summary>
      /// Adds the specified subitem to the data source
      /// </summary>
      /// <param name="name">Name to store the item as</param>
      /// <param name="data">Stream containing the item</param>
      public override void AddItem(string name, Stream data)
      {
         try
         {
            FileStream dataFile=data as FileStream;
            // If the source already is the target file, FileMode.Create below would truncate it
            // before it is read, so nothing is copied. The check is an exact string match on the
            // full path with a backslash separator.
            if(dataFile!=null && object.Equals(dataFile.Name, BaseDirectory.FullName+"\\"+name))
            {
               return;
            }
            // FileMode.Create replaces any existing file of that name.
            using(FileStream str=new FileStream(BaseDirectory.FullName+"\\"+name, FileMode.Create))
            {
               var buff=new byte[BufferSize];
               var size=0;
               // Copies from the source's current position and leaves the source open. IO errors
               // other than the two permission cases propagate unmapped.
               for(;;)
               {
                  var cnt=data.Read(buff, 0, BufferSize);
                  if(cnt==0) break;
                  str.Write(buff, 0, cnt);
                  size+=cnt;
               }
            }
         }
         catch(sec.SecurityException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(UnauthorizedAccessException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
      }

      /// <summary>
      /// Gets the specified subitem from the data source
      /// </summary>
      /// <param name="name">Path of the item to retrieve. Path are always specified via '/', and are
      /// relative to the root</param>
      /// <param name="write">if set to true then the file is required to be writeable</param>
      /// <returns>
      /// Stream containing the item (should be seekable)
      /// </returns>
      public override Stream GetItem(string name, bool write)
      {
         try
         {
            Stream str;
            // A file opened to be written is emptied first, so a shorter item leaves no old tail.
            if(write) str=new FileStream(BaseDirectory.FullName+Path.DirectorySeparatorChar+name, FileMode.Create, FileAccess.Write);
            else str=new FileStream(BaseDirectory.FullName+Path.DirectorySeparatorChar+name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // Tracked so that Close can close it. A caller closing it first is harmless, since
            // closing a FileStream twice does not throw.
            openStreams.Add(str);
            return str;
         }
         catch(sec.SecurityException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(UnauthorizedAccessException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(DirectoryNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(PathTooLongException e)
         {
            throw new ThemeNotFoundException("Path name too long", e);
         }
         catch(IOException e)
         {
            throw new DataIOException("Read failed", e);
         }
      }

      /// <summary>
      /// Removes a resource previously stored
      /// </summary>
      /// <param name="name">Path of the item to remove from data source</param>
      /// <remarks>the path is allways specified via '/', relative to the root</remarks>
      public override void RemoveItem(string name)
      {
         try
         {
            // File.Delete does not throw when the file is missing. A missing directory surfaces as
            // DirectoryNotFoundException.
            File.Delete(BaseDirectory.FullName+Path.DirectorySeparatorChar+name);
         }
         catch(UnauthorizedAccessException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(DirectoryNotFoundException e)
         {
            throw new ThemeNotFoundException("Theme cannot be found", e);
         }
         catch(PathTooLongException e)
         {
            throw new ThemeNotFoundException("Path name too long", e);
         }
         catch(sec.SecurityException e)
         {
            throw new PermissionDeniedException(ErrorMessage(), e);
         }
         catch(IOException e)
         {
            throw new DataIOException("IO failed", e);
         }
      }

      /// <summary>
      /// List all the stored items in this data source (not including theme.xml)
      /// </summary>
      /// <returns>Collection of item names</returns>
      public override StringCollection ListItems()
      {
         // Only top-level files are listed. theme.xml is excluded by a case-insensitive
         // comparison.
         FileInfo[] files=BaseDirectory.GetFiles();
         StringCollection retVal=new StringCollection();

         foreach(FileInfo file in files)
         {
            if(file.Name.ToUpperInvariant()!=ThemeXmlFileName.ToUpperInvariant())
               retVal.Add(file.Name);
         }

         return retVal;
      }

      /// <summary>
      /// Gets a name of an item which when passed into AddItem
      /// will not collide with currently stored items
      /// </summary>
      /// <param name="desiredName">Name that is desired</param>
      /// <returns>Name that should be used to maintain item</returns>
      public override string GetUnusedName(string desiredName)
      {
         string prefix="";
         Int32 count=1;

         // Checks the disk rather than ListItems, so theme.xml also counts as a taken name. The
         // numbering is the same as in DataSource.GetUnusedName.
         while(File.Exists(BaseDirectory.FullName+Path.DirectorySeparatorChar+prefix+desiredName))
         {
            prefix=count.ToString("D", CultureInfo.InvariantCulture);
            ++count;
         }

         return prefix+desiredName;
      }

      /// <summary>
      /// Gets the item name corresponding the given path into the data source
      /// </summary>
      /// <param name="path">Path in storage</param>
      /// <returns>Name of the item that we will allow future <see cref="DataSource.AddItem"/></returns>
      public override string ItemName(string path)
      {
         if(path==null) throw new ArgumentNullException("path");
         try
         {
            // A path already relative to the base directory is returned as is.
            if(File.Exists(BaseDirectory.FullName+Path.DirectorySeparatorChar+path)) return path;
            // Worked example: base "C:\T\Blue" and path "C:\T\Blue\img.png" split into 3 and 4
            // segments, and the single trailing segment "img.png" is returned.
            string[] pathParts=new FileInfo(path).FullName.Split(Path.DirectorySeparatorChar);
            string[] baseDirParts=BaseDirectory.FullName.Split(Path.DirectorySeparatorChar);
            for(int i=0; i<baseDirParts.Length; ++i)
            {
               // Segments are compared case-insensitively. A path with fewer segments than the
               // base makes this index throw, and the catch then returns path.
               if(pathParts[i].ToUpperInvariant()!=baseDirParts[i].ToUpperInvariant())
               {
                  if(File.Exists(BaseDirectory.FullName+Path.DirectorySeparatorChar+path)) return path;
                  return null;
               }
            }
            return String.Join(Path.DirectorySeparatorChar.ToString(), pathParts, baseDirParts.Length, pathParts.Length-baseDirParts.Length);
         }
         catch
         {
            // Any failure, including invalid path characters, returns the input unchanged rather
            // than null.
            return path;
         }
      }

      #region IDataSource Members

      /// <summary>
      /// Gets the name of the theme
      /// </summary>
      public override string Name
      {
         get
         {
            return BaseDirectory.Name;
         }
      }

      /// <summary>
      /// Closes the theme
      /// </summary>
      /// <remarks>This should flush any changes that occured, and close all streams</remarks>
      public override void Close()
      {
         // Closes every stream handed out so far, including ones the caller has already closed.
         foreach(Stream str in openStreams)
         {
            str.Close();
         }
      }

      #endregion
   }
}
