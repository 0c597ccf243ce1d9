using System.Collections.Specialized;
using System.IO;
using ThemeDataModel;

namespace ThemeDataSources
{
   /// <summary>
   /// A store of a theme and of the items (images, previews) it uses
   /// </summary>
   public interface IDataSource
   {
      Theme LoadTheme();

      MasterTheme LoadMasterTheme();

      void SaveTheme(Theme theme);

      void SaveTheme(MasterTheme masterThm);

      void AddItem(string name, Stream data);

      Stream GetItem(string name, bool write);

      void RemoveItem(string name);

      StringCollection ListItems();

      void Close();

      string Name { get; }

      string GetUnusedName(string desiredName);

      string ItemName(string path);

      System.Windows.Media.ImageSource Preview { get; }

      ThemeEditor.ImageConverter ImageConverter { get; }
   }
}
