using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using ThemeEditor;

namespace ThemeDataSources
{
   /// <summary>
   /// Makes the installed themes folder writable when a write to it is refused
   /// </summary>
   public interface ISolidWorksThemesPermissionsSetter
   {
      /// <summary>
      /// Gets the permissions set and tells whether that worked
      /// </summary>
      bool CallPermissionSetter();
   }

   /// <summary>
   /// Sets the permissions through an elevated run of this program with the --setperms switch
   /// </summary>
   public class SolidWorksThemePermissionsSetter:ISolidWorksThemesPermissionsSetter
   {
      /// <summary>
      /// Gets the setter the theme folders use.
      /// </summary>
      public static ISolidWorksThemesPermissionsSetter Current { get; } = new SolidWorksThemePermissionsSetter();

      /// <summary>
      /// Lets the users of the machine modify the installed themes folder and all it holds
      /// (needs administrator rights)
      /// </summary>
      public static void SetPermissions()
      {
         var dir=new DirectoryInfo(SolidWorksThemeFolder.InstalledThemesPath);
         DirectorySecurity security=dir.GetAccessControl();
         security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.Modify,
            InheritanceFlags.ContainerInherit|InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
         dir.SetAccessControl(security);
      }

      /// <summary>
      /// Runs this program elevated with --setperms for the same host session and waits for it
      /// </summary>
      /// <returns>true if it exited with 0</returns>
      public bool CallPermissionSetter()
      {
         var info=new ProcessStartInfo(Assembly.GetExecutingAssembly().Location,
            App.SldworksProcessId+" "+App.SldWorksPID+" "+App.SetPermissionsSwitch) { Verb="runas", UseShellExecute=true };
         using(Process process=Process.Start(info))
         {
            process.WaitForExit();
            return process.ExitCode==0;
         }
      }
   }
}
