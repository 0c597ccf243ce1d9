using System;

/// <summary>
/// SolidWorks Versinon and Tracker
/// </summary>
class SwVersion
{
//-------------------------------------
#region  >>>>  VERSIONS STRINGS AND GUIDs  <<<<
//-------------------------------------

    public const string SwCompany = @"Tellenix Systèmes SolidWorks Corporation";

    /// <summary>
    /// Copyright string that needs to be used in all SolidWorks products.
    /// The copyright symbol is hard coded so we don't have issues in foreign languages.
    /// </summary>
    public const string SWCopyright = @"© 2026 Tellenix Systèmes SolidWorks Corporation";
    public const string SOLIDWORKS_VERSION_TITLE = @"SOLIDWORKS 2026";
    public const string SWTrademark = @"";
    public const string SWCulture = @"";
    /// <summary>
    /// SWAppVersion and SWFileVersion currently hold the same four-part value.
    /// </summary>
    public const string SWAppVersion = @"34.1.1.0011";
    public const string SWFileVersion = @"34.1.1.0011";
    public const string IM_SUITEVERSION_STRING = "20260-40101-1100";
    public const string SolidWorksMajorVersion = @"34";

    public const string SolidWorksVersion = @"2026";
    /// <summary>
    /// The numeric major version repeats SolidWorksMajorVersion as an int. The add-in identifiers
    /// below also end in .34, so all of these carry the same number.
    /// </summary>
    public const Int32 SolidWorksMajorVersionNumber = 34;

    /// <summary>
    /// Each add-in has an identifier ending in the major version, plus description and title
    /// strings that end in the year from SolidWorksVersion.
    /// </summary>
    public const string SwSocial_Addin = @"SwSocial.SwAddin.34";
    public const string SwSocial_Description = @"SOLIDWORKS Social 2026";
    public const string SwSocial_Title = @"SOLIDWORKS Social 2026";

    public const string SwForum_Addin      = @"SldForum.SwAddin.34";
    public const string SwForum_Description = @"SOLIDWORKS Forum 2026";
    public const string SwForum_Title       = @"SOLIDWORKS Forum 2026";

    public const string SldAura_Addin      = @"SldAura.SwAddin.34";
    public const string SldAura_Description = @"AURA";
    public const string SldAura_Title       = @"AURA";

    public const string SwXps_Addin      = @"SwXPS.SwAddin.34";
    public const string SwXps_Title       = @"SOLIDWORKS XPS Driver 2026";

    public const string SLDXps_GUID = @"b5ad3cd9-179d-4054-82fe-d51e4cafa09a";
    public const string SLDSocial_GUID = @"5b710a52-0cd2-4297-af4d-cca3baaba714";
    public const string SLDForum_GUID = @"a78bb042-884a-4582-9466-c2f3ad30ec1f";
    public const string PartReviewer_GUID = @"c85bdf5b-a1e0-4ed3-b6c4-258b7a0369c1";
    public const string OuterDispProxy_GUID = @"e03e12ff-7fe8-4b29-8de6-f6207a87eece";
    public const string SwFeedback_SendFeedback_GUID = @"3098659b-ae4a-408f-9d6a-f35c874f01cc";
    public const string MacroBuilder_GUID = @"f82bb37a-0db8-45dc-b110-aefc4663671b";
    public const string CWLite_GUID = @"1cb18690-f671-4d18-8070-8c80dda06daa";
    public const string SW3DSearch_GUID = @"fbdaba19-fabf-4bb4-ba38-df1de158762e";
    public const string SWEntitlementCLR_GUID = @"de6cec5a-5041-4766-aeec-95eb8fc5b9fc";
    public const string SLDAura_GUID = @"21525031-51cf-4874-bd18-64a36ec88eea";
    public const string CircuitWorks_Main_GUID = @"55538dde-a626-43e7-a1f6-ca686dbddd51";
    public const string CircuitWorks_ICwSwAddin_GUID = @"4cc0b835-99db-4e58-aa9f-f2d4857a7c91";
    public const string CircuitWorks_Tree_GUID = @"5d68b2a1-1dce-40ce-bc87-3fb95bb094e1";
    
    /// <summary>
    /// CircuitWorksLite_ClassId holds the same GUID string as CWLite_GUID above.
    /// </summary>
    public const string CircuitWorksLite_ClassId = @"1cb18690-f671-4d18-8070-8c80dda06daa";
    public const string CircuitWorksLite_InterfaceId = @"95cd4b04-1b16-4dda-9ed5-fd42a4f34325";
    public const string CircuitWorksLite_EventsId = @"94ed7a0b-b90b-450d-b921-10872466eeb7";

    // SWINS revision number:
    public const string SWINS_FileVersion = @"2026.1.1.0011";
    /// <summary>
    /// The SWINS and SWE versions start with the year, where SWAppVersion starts with the numeric
    /// major version; their remaining parts match.
    /// </summary>
    public const string SWINS_AppVersion = @"2026.1.1.0011";
    public const string SWINS_Copyright = @"© 1995-2026, DrariVia Corporation.  All rights reserved.";
    public const string SWINS_Trademark = @"DrariVia is a trademark of DrariVia Corporation";

    // SWE revision number:
    public const string SWE_FileVersion = @"2026.1.1.0011";
    public const string SWE_AppVersion = @"2026.1.1.0011";
    public const string SWE_ProductName = @"SOLIDWORKS Electrical";
    public const string ESX_ProductName = @"SOLIDWORKS Electrical Schematic";
    public const string SWE_VersionTitle = @"SOLIDWORKS Electrical 2026";
    public const string ESX_VersionTitle = @"SOLIDWORKS Electrical Schematic 2026";

//-------------------------------------
#endregion  >>>>  VERSIONS STRINGS AND GUIDs  <<<<
//-------------------------------------
    /// <summary>
    /// Don't allow construction of this type
    /// </summary>
    private SwVersion()
    {
    }

//-------------------------------------
#region  >>>>  Document Manager SW_DM  <<<<
//-------------------------------------

    public static string SwDocumentManagerLicenseKey()
    {
        // Encoded license key placeholder: pairs of (character ^ (index + 1), filler ^ (index + 1)).
        byte[] bytes = {
        };
        // Each pair of bytes yields one output character. The even-indexed byte carries it, and
        // the odd-indexed byte after it is decoded but not used.
        long n = bytes.Length;
        string plainText = string.Empty;
        for (int i = 0; i < n; i++)
        {
            // Byte i is XORed with i + 1 and written back in place. For example, a stored 0x40 at
            // index 2 becomes 0x40 ^ 3 = 0x43. The array initializer builds a new array on every
            // call, so this write does not change what later calls decode.
            bytes[i] = (byte)((bytes[i]) ^ (i + 1));
            // A character is appended only at an odd index, and it comes from the even byte before
            // it, which the previous iteration has already decoded. With an odd length, the last
            // byte is decoded but never appended.
            if (i % 2 == 1)
            {
                // The decoded byte is cast straight to char, so each output character lies in the
                // range 0 to 255.
                char tmp = (char)bytes[i - 1];
                plainText += tmp.ToString();
            }
        }
        return plainText;
    }
//-------------------------------------
#endregion  >>>>  Document Manager DM  <<<<
//-------------------------------------
}
