using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using gd=System.Globalization;
using ipack=System.IO.Packaging;
using sec=System.Security;
using ThemeDataModel;

namespace ThemeDataSources
{
   /// <summary>
   /// Datasource allows us to have a seperate interface from the format we use to store etcs
   /// </summary>
   public abstract class DataSource:IDataSource
   {
      /// <summary>
      /// the buffer size for copying streams
      /// </summary>
      protected const int BufferSize=2048;

      /// <summary>
      /// Gets the currently stored theme
      /// </summary>
      /// <returns>Theme</returns>
      public abstract Theme LoadTheme();

      /// <summary>
      /// Gets the themes currently stored themes
      /// </summary>
      /// <returns>Theme</returns>
      public abstract MasterTheme LoadMasterTheme();

      /// <summary>
      /// Save the theme and all its data and resources
      /// </summary>
      /// <param name="theme">Data of the theme to store</param>
      public abstract void SaveTheme(Theme theme);
      
      /// <summary>
      /// Save the data source and its data
      /// </summary>
      /// <param name="masterThm">Data of the theme to store</param>
      public abstract void SaveTheme(MasterTheme masterThm);

      /// <summary>
      /// Adds the specified subitem to the data source
      /// </summary>
      /// <param name="name">Name to store the item as</param>
      /// <param name="data">Stream containing the item</param>
      public abstract void AddItem(string name, Stream data);

      /// <summary>
      /// Gets the specified subitem from the data source
      /// </summary>
      /// <param name="name">Path of the item to retrieve</param>
      /// <param name="write">Open for writing, otherwise read</param>
      /// <returns>Stream containing the item (should be seekable)</returns>
      public abstract Stream GetItem(string name, bool write);

      /// <summary>
      /// Removes a resource previously stored
      /// </summary>
      /// <param name="name">Path of the item to remove from data source</param>
      public abstract void RemoveItem(string name);

      /// <summary>
      /// List all the stored items in this data source (not including theme.xml)
      /// </summary>
      /// <returns>Collection of item names</returns>
      public abstract StringCollection ListItems();

      /// <summary>
      /// Closes the theme
      /// </summary>
      public abstract void Close();

      /// <summary>
      /// Gets the name of the theme
      /// </summary>
      public abstract string Name { get; }

      /// <summary>
      /// Copies the contents of one stream into another
      /// </summary>
      /// <param name="source">Stream to read from</param>
      /// <param name="destination">Stream to write to</param>
      protected static void CopyStream(Stream source, Stream destination)
      {
         // Reads in BufferSize chunks until Read returns 0, the end-of-stream signal, so a short
         // read is not taken as the end. Both streams are left open and are not rewound. The
         // caller owns them, and copying starts at the source's current position.
         var buff=new byte[BufferSize];
         var size=0;
         for(;;)
         {
            var cnt=source.Read(buff, 0, BufferSize);
            if(cnt==0) break;
            destination.Write(buff, 0, cnt);
            size+=cnt;
         }
      }

      /// <summary>
      /// Gets a name of an item which when passed into AddItem
      /// will not collide with currently stored items
      /// </summary>
      /// <param name="desiredName">Name that is desired</param>
      /// <returns>Name that should be used to maintain item</returns>
      public virtual string GetUnusedName(string desiredName)
      {
         // Worked example: if "a.png" is taken, the result is "1a.png". If that is also taken, it
         // is "2a.png". The prefix replaces the earlier one rather than growing. A free name comes
         // back unchanged.
         var items=ListItems();
         var prefix="";
         var count=1;

         // StringCollection.Contains compares exact strings, so a name that differs only in case
         // counts as unused.
         while(items.Contains(prefix+desiredName))
         {
            // Invariant culture keeps the numeric prefix as plain ASCII digits whatever the user's
            // locale.
            prefix=count.ToString("D", gd.CultureInfo.InvariantCulture);
            ++count;
         }

         return prefix+desiredName;
      }

      /// <summary>
      /// Gets the item name corresponding the given path into the data source
      /// </summary>
      /// <param name="path">Path in storage</param>
      /// <returns>Name of the item that we will allow future <see cref="DataSource.AddItem"/></returns>
      /// <remarks><para>The default version is very simple, in fact it is mostly abstraction, but some implimentations may do stranger mappings</para></remarks>
      public virtual string ItemName(string path)
      {
         // Null means "no item maps to this path". Subclasses return a name only when they can
         // locate the item.
         return null;
      }

      /// <summary>
      /// Gets the preview image of the theme
      /// </summary>
      public virtual System.Windows.Media.ImageSource Preview
      {
         get
         {
            // Tries the multi-theme format first. Any ThemeDataSourceException, including
            // not-found, falls back to reading the file as a single Theme.
            Theme theTheme=null;
            try
            {
               MasterTheme masterTheme= LoadMasterTheme();
               if(masterTheme!=null)
               {
                  // ElementAt(0) throws ArgumentOutOfRangeException on an empty list, and that
                  // exception is not covered by the catch below.
                  theTheme= masterTheme.themes.ElementAt(0); // for the moment only the first theme is use
               }
            }
            catch(ThemeDataSourceException )
            {
               theTheme= LoadTheme();
            }
            if(theTheme!=null)
            {
               
               foreach(Image img in theTheme.images)
               {
                 
                  // Exact, case-sensitive match on "preview". The first matching image wins, and
                  // null is returned when none matches.
                  if(img.name=="preview")
                  {
                     return ImageConverter.Convert(img.img);
                  }
               }
            }
            return null;
         }
      }

      

      /// <summary>
      /// Initializes a new instance of the <see cref="DataSource"/> class.
      /// </summary>
      protected DataSource()
      {
         // Set in the base constructor, so the converter exists before any derived constructor
         // body runs.
         ImageConverter=new ThemeEditor.ImageConverter(this);
      }

      /// <summary>
      /// Gets an error message that is appropriate for a permission denied exception on the datasource
      /// </summary>
      /// <returns></returns>
      public static string ErrorMessage()
      {
         // Requires Application.Current to be a ThemeEditor.App. Otherwise the cast yields null
         // and the next line throws NullReferenceException.
         ThemeEditor.App app= System.Windows.Application.Current as ThemeEditor.App;

         return app.GetResourceString("PermissionDenied");
      }

      /// <summary>
      /// Gets the image converter for the file/package
      /// </summary>
      public virtual ThemeEditor.ImageConverter ImageConverter { get; private set; }

      /// <summary>
      /// Converts the given xml file to a Theme
      /// </summary>
      /// <param name="stream">Stream containing xml data</param>
      /// <returns>Deserialized theme</returns>
      protected static Theme DeserializeXml(Stream stream)
      {
         try
         {
            // Closing the reader also closes the stream passed in, so callers must not reuse it
            // after this returns.
            TextReader reader=new StreamReader(stream);

            XmlSerializer deserializer=new XmlSerializer(typeof(Theme));
            // XmlSerializer reports malformed or mismatched XML as InvalidOperationException,
            // which is mapped to "Corrupt document" below.
            Theme thm=(Theme)deserializer.Deserialize(reader);

            reader.Close();

            return thm;
         }
         catch(DirectoryNotFoundException e)
         {
            // The not-found handlers must stay ahead of the IOException handler. Both types derive
            // from IOException and would otherwise be reported as read failures.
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
            throw new DataIOException("Corrupt document", e);
         }
      }

      /// <summary>
      /// Converts the given theme into xml
      /// </summary>
      /// <param name="theme">Theme to convert</param>
      /// <param name="stream">Stream containing xml data</param>
      protected static void SerializeXml(Theme theme, Stream stream)
      {
         try
         {
            // Closing the writer flushes the XML and closes the caller's stream.
            TextWriter writer=new StreamWriter(stream);

            XmlSerializer serializer=new XmlSerializer(typeof(Theme));
            serializer.Serialize(writer, theme);

            writer.Close();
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
   }
}
