using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using Utility.SolidWorks;
using Utility.Wpf;

namespace ThemeDataSources
{
   /// <summary>
   /// SolidWorks uses FolderXmlFile to load themes from a folder
   /// </summary>
   public class SolidWorksThemeFolder:FolderXmlFile
   {
      /// <summary>
      /// Path of the themes installed with the application
      /// </summary>
      public static string InstalledThemesPath;

      /// <summary>
      /// Gets or sets the current theme path.
      /// </summary>
      /// <value>The current theme path.</value>
      public static string CurrentThemePath { get; set; }

      /// <summary>
      /// Gets the comparable name of the theme
      /// </summary>
      /// <value>The comparable name.</value>
      public SolidWorksThemeName ComparableName
      {
         get
         {
            return new SolidWorksThemeName(Name);
         }
      }
      
      /// <summary>
      /// Initializes a new instance of the <see cref="SolidWorksThemeFolder"/> class.
      /// </summary>
      /// <param name="name">The name.</param>
      /// <param name="create">if set to <c>true</c> [create].</param>
      public SolidWorksThemeFolder(string name, bool create):this(CurrentThemePath, name, create, SolidWorksThemePermissionsSetter.Current) { }

      /// <summary>
      /// Initializes a new instance of the <see cref="SolidWorksThemeFolder"/> class.
      /// </summary>
      /// <param name="Dir">The directory.</param>
      /// <param name="name">The name.</param>
      /// <param name="create">if set to <c>true</c> [create].</param>
      public SolidWorksThemeFolder(string Dir, string name, bool create):this(Dir, name, create, SolidWorksThemePermissionsSetter.Current) { }

      /// <summary>
      /// Field initializers run before the base constructor. During base CreateFolder this field
      /// therefore holds Current, not the constructor argument that replaces it afterwards.
      /// </summary>
      private readonly ISolidWorksThemesPermissionsSetter permissionsSetter = SolidWorksThemePermissionsSetter.Current;

      /// <summary>
      /// Initializes a new instance of the <see cref="SolidWorksThemeFolder"/> class.
      /// </summary>
      /// <param name="Dir">The directory.</param>
      /// <param name="name">The name.</param>
      /// <param name="create">if set to <c>true</c> [create].</param>
      /// <param name="permissionsSetter">The permissions setter.</param>
      public SolidWorksThemeFolder(string Dir, string name, bool create, ISolidWorksThemesPermissionsSetter permissionsSetter):base(GetPath(Dir, name), create)
      {
         // Validation runs after the base constructor. With create set, the folder already exists
         // by the time an invalid name is rejected.
         var result=new FileNameValidationRule().Validate(name, null);
         // If ErrorContent is not an Exception, this throws null, which surfaces as
         // NullReferenceException.
         if(!result.IsValid) throw result.ErrorContent as Exception;

         this.permissionsSetter=permissionsSetter;
      }

      private void CallPermissionSetter()
      {
         try
         {
            // A false result and any exception are both reported as the same
            // PermissionDeniedException, and the original exception is not kept.
            if(!this.permissionsSetter.CallPermissionSetter())
               throw new PermissionDeniedException("Could not set permissions on themes folder");
         }
         catch (Exception)
         {
            throw new PermissionDeniedException("Could not set permissions on themes folder");
         }
      }

      /// <summary>
      /// Creates the folder.
      /// </summary>
      /// <param name="name">The name.</param>
      protected override void CreateFolder(DirectoryInfo name)
      {
         try
         {
            // One retry only. A second UnauthorizedAccessException after the permission setter
            // propagates unchanged.
            base.CreateFolder(name);
         }
         catch(UnauthorizedAccessException)
         {
            CallPermissionSetter();
            base.CreateFolder(name);
         }
      }

      private static DirectoryInfo GetPath(string dir, string name)
      {
         // Plain concatenation, so dir must end with a separator. For example, "...\themes\" plus
         // "Blue" gives "...\themes\Blue".
         return new DirectoryInfo(dir+name);
      }

      /// <summary>
      /// Gets the themes installed for the current user
      /// </summary>
      public static ReadOnlyCollection<SolidWorksThemeFolder> CurrentInstalledThemes
      {
         get 
         {
            return GetInstalledThemes(CurrentThemePath);
         }
      }

      /// <summary>
      /// Gets the traditional installed themes.
      /// </summary>
      /// <value>The traditional installed themes.</value>
      public static ReadOnlyCollection<SolidWorksThemeFolder> InstalledThemes
      {
         get
         {
            return GetInstalledThemes(InstalledThemesPath);
         }
      }

      private static ReadOnlyCollection<SolidWorksThemeFolder> GetInstalledThemes(string themePath)
      {
         var themes=new List<SolidWorksThemeFolder>();
      
         DirectoryInfo[] dirs=null;
         try
         {
            var baseDir=new DirectoryInfo(themePath);
            dirs=baseDir.GetDirectories();
         }
         catch(IOException)
         {
            // A missing folder yields null, not an empty collection. Only IOException is caught
            // here, so permission errors propagate.
            return null;
         }

         foreach(DirectoryInfo dir in dirs)
         {
            if(dir.GetFiles().Length>0)
            {
               bool countIt=false;
               foreach(FileInfo file in dir.GetFiles())
               {
                  // Exact, case-sensitive match on "theme.xml", unlike the case-insensitive
                  // exclusion in ListItems.
                  if(file.Name==ThemeXmlFileName)
                  {
                     countIt=true;
                     break;
                  }
               }
               // Passing false means no folder is created. Name validation can still throw for an
               // existing directory name.
               if(countIt) themes.Add(new SolidWorksThemeFolder(themePath, dir.Name, false));
            }
         }

         return new ReadOnlyCollection<SolidWorksThemeFolder>(themes);
      }

      #region FolderXmlFile overrides
      /// <summary>
      /// Save the theme and all its data and resources
      /// </summary>
      /// <param name="theme">Data of the theme to store</param>
      public override void SaveTheme(ThemeDataModel.Theme theme)
      {
         try
         {
            base.SaveTheme(theme);
         }
         catch(PermissionDeniedException)
         {
            // Single retry after the permission setter. A second PermissionDeniedException reaches
            // the caller.
            CallPermissionSetter();
            base.SaveTheme(theme);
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
            return base.GetItem(name, write);
         }
         catch(PermissionDeniedException)
         {
            CallPermissionSetter();
            return base.GetItem(name, write);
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
            base.AddItem(name, data);
         }
         catch(PermissionDeniedException)
         {
            CallPermissionSetter();
            base.AddItem(name, data);
         }
      }
      #endregion

      static SolidWorksThemeFolder()
      {
         // Ends with a separator because GetPath appends the theme name directly.
         InstalledThemesPath=SolidWorksPath.SolidWorksHome+Path.DirectorySeparatorChar+"data"+Path.DirectorySeparatorChar+"themes"+Path.DirectorySeparatorChar;
      }
   }

}
