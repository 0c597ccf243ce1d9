using System;

namespace ThemeDataSources
{
   /// <summary>
   /// A theme name that sorts and compares the way folder names do, ignoring case
   /// </summary>
   public class SolidWorksThemeName:IComparable
   {
      private readonly string name;

      /// <summary>
      /// Initializes a new instance of the <see cref="SolidWorksThemeName"/> class.
      /// </summary>
      /// <param name="name">The name.</param>
      public SolidWorksThemeName(string name)
      {
         this.name=name;
      }

      public int CompareTo(object obj)
      {
         return StringComparer.OrdinalIgnoreCase.Compare(name, (obj as SolidWorksThemeName)?.name);
      }

      public override bool Equals(object obj)
      {
         return obj is SolidWorksThemeName && CompareTo(obj)==0;
      }

      public override int GetHashCode()
      {
         return StringComparer.OrdinalIgnoreCase.GetHashCode(name);
      }

      public override string ToString()
      {
         return name;
      }
   }
}
