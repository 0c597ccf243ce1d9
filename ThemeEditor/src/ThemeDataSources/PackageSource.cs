using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Packaging;
using ThemeDataModel;

namespace ThemeDataSources
{
   /// <summary>
   /// Loads and saves a theme as a winfx zip package (http://msdn2.microsoft.com/en-us/library/system.io.packaging.aspx )
   /// </summary>
   public class PackageSource:DataSource
   {
      /// <summary>
      /// The part that will contain the theme xml file
      /// </summary>
      protected static readonly Uri ThemeXmlUri=new Uri("/theme.xml", UriKind.Relative);

      /// <summary>
      /// The name of the part that will contain the theme xml file
      /// </summary>
      protected const string ThemeXmlName="theme.xml";

      /// <summary>
      /// Owned by this source. Close closes the package and every part stream obtained from it.
      /// </summary>
      private Package package;

      /// <summary>
      /// Gets the package that contains the data opened.
      /// </summary>
      /// <value>The package.</value>
      public Package Package
      {
         get
         {
            return package;
         }
      }
      
      /// <summary>
      /// Opens the theme zip archive at the specified path
      /// </summary>
      /// <param name="path">Path to zip package theme to be opened</param>
      public static PackageSource OpenZipPackage(string path)
      {
         // Package.Open(path) uses OpenOrCreate with read/write access, so a missing file becomes
         // a new empty package. The file stays locked until Close.
         return new PackageSource(Package.Open(path));
      }

      /// <summary>
      /// Locates a stream in the package
      /// </summary>
      /// <param name="name">Name of the stream</param>
      /// <returns>Uri to a stream in the zip package</returns>
      protected static Uri GetUri(string name)
      {
         // Part URIs must start with '/', so "img.png" becomes "/img.png". Names that are not
         // valid part names make the package calls throw ArgumentException.
         return new Uri("/"+name, UriKind.Relative);
      }

      /// <summary>
      /// Finds the name of a package part
      /// </summary>
      /// <param name="part">Part to retrieve name from</param>
      /// <returns>Stream name in the package</returns>
      protected static string GetName(PackagePart part)
      {
         return GetName(part.Uri);
      }

      private static string GetName(Uri uri)
      {
         // The part URI's leading slash is dropped, so an item added as "img.png" is listed as
         // "img.png" and GetUri turns that name back into the same part.
         return uri.OriginalString.TrimStart('/');
      }

      #region IDataSource Members

      /// <summary>
      /// Loads the theme
      /// </summary>
      /// <returns>Theme</returns>
      public override Theme LoadTheme()
      {
         return DeserializeXml(package.GetPart(ThemeXmlUri).GetStream());
      }

      /// <summary>
      /// Loads master theme
      /// </summary>
      /// <returns>Theme</returns>
      public override MasterTheme LoadMasterTheme()
      {
         package.GetPart(ThemeXmlUri);
         // GetPart is called only so that a missing theme.xml throws. The part's contents are
         // never read, and the result is always a new, empty MasterTheme.
         return new MasterTheme();
      }
      /// <summary>
      /// Saves a theme in to the winfx package file
      /// </summary>
      /// <param name="theme">Theme that is to be saved</param>
      public override void SaveTheme(Theme theme)
      {
         // Creates the theme.xml part if absent. SerializeXml closes this stream once it has
         // written.
         Stream str=GetItem(ThemeXmlName, true);
         package.PackageProperties.Title=theme.name;
         // Setting Title first lets Name report the theme name after the package is flushed.
         SerializeXml(theme, str);
         package.Flush();
      }

      /// <summary>
      /// Saves the theme.
      /// </summary>
      /// <param name="masterthm">The masterthm.</param>
      public override void SaveTheme(MasterTheme masterthm)
      {
         // Only makes sure the theme.xml part exists, leaving an existing one as it is. The master
         // theme itself is not written.
         if(!package.PartExists(ThemeXmlUri)) GetItem(ThemeXmlName, true);
         package.Flush();
      }

      /// <summary>
      /// Adds the specified item
      /// </summary>
      /// <param name="name">Name to store the item as</param>
      /// <param name="data">Stream containing the item</param>
      public override void AddItem(string name, Stream data)
      {
         PackagePart part;
         // Every item gets the same "theme/item" content type. FileMode.Create then truncates an
         // existing part, so the old bytes never survive.
         if(!package.PartExists(GetUri(name))) part=package.CreatePart(GetUri(name), "theme/item");
         else part=package.GetPart(GetUri(name));
         Stream str=part.GetStream(FileMode.Create);
         CopyStream(data, str);
         str.Close();
      }

      /// <summary>
      /// Gets the specified item from the package
      /// </summary>
      /// <param name="name">Name of the item to retrieve</param>
      /// <returns>Stream containing the item</returns>
      public override Stream GetItem(string name, bool write)
      {
         PackagePart part;
         
         // A missing part is created only to be written; reading an unknown name throws from
         // GetPart. A part opened to be written is emptied first, so a shorter item leaves no
         // old tail.
         if(write && !package.PartExists(GetUri(name))) part=package.CreatePart(GetUri(name), "theme/item");
         else part=package.GetPart(GetUri(name));
         
         return write ? part.GetStream(FileMode.Create) : part.GetStream();
      }

      /// <summary>
      /// Removes a resource previously stored
      /// </summary>
      /// <param name="name">Path of the item to remove from data source</param>
      public override void RemoveItem(string name)
      {
         package.DeletePart(GetUri(name));
      }

      /// <summary>
      /// List all the stored items in this data source (not including theme.xml)
      /// </summary>
      /// <returns>Collection of item names</returns>
      public override StringCollection ListItems()
      {
         StringCollection list=new StringCollection();
         foreach(var part in package.GetParts())
         {
            // Every part is listed, including "theme.xml".
            list.Add(GetName(part));
         }
         return list;
      }

      /// <summary>
      /// Gets the item name corresponding the given path into the data source
      /// </summary>
      /// <param name="path">Path in storage</param>
      /// <returns>
      /// Name of the item that we will allow future <see cref="DataSource.AddItem"/>
      /// </returns>
      /// <remarks>
      /// <para>
      /// This maps paths into a package.  If there is not such path found, it calls the base type.
      /// </para>
      /// </remarks>
      public override string ItemName(string path)
      {
         try
         {
            // Rooted paths can never be part names. ArgumentException from an invalid part name is
            // also treated as "no such item".
            if(System.IO.Path.IsPathRooted(path)) return null;
            if(package.PartExists(GetUri(path))) return path;
         }
         catch(ArgumentException )
         {
            return null;
         }
         return base.ItemName(path);
      }

      /// <summary>
      /// Closes the theme
      /// </summary>
      /// <remarks>This should flush any changes that occured, and close all streams</remarks>
      public override void Close()
      {
         package.Close();
      }

      #endregion

      /// <summary>
      /// Gets the name of the theme
      /// </summary>
      public override string Name
      {
         get
         {
            // Core-property Title. It is null in a package where SaveTheme(Theme) has not yet set
            // it.
            return package.PackageProperties.Title;
         }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PackageSource"/> class.
      /// </summary>
      /// <param name="package">Package.</param>
      public PackageSource(Package package)
      {
         this.package=package;
      }
   }
}
