using System;
using System.Runtime.InteropServices;

namespace SYNETOR.Infrastructure.TSF
{
    /// <summary>
    /// The Text Services Framework (TSF) of Windows, as far as the client needs it.
    /// </summary>
    public class TSFWrapper
    {
        private const uint TF_PROFILETYPE_INPUTPROCESSOR = 1;
        private const uint TF_IPPMF_FORPROCESS = 0x10000000;
        private static readonly Guid CLSID_TF_InputProcessorProfiles = new Guid("33C53A50-F456-4884-B049-85FD643ECFED");
        private static readonly Guid GUID_TFCAT_TIP_KEYBOARD = new Guid("34745C63-B2F0-4784-8B67-5E12C8701A31");

        [StructLayout(LayoutKind.Sequential)]
        private struct TF_INPUTPROCESSORPROFILE
        {
            public uint dwProfileType;
            public ushort langid;
            public Guid clsid;
            public Guid guidProfile;
            public Guid catid;
            public IntPtr hklSubstitute;
            public uint dwCaps;
            public IntPtr hkl;
            public uint dwFlags;
        }

        // Only DeactivateProfile and GetActiveProfile are called; the other slots keep the table order.
        [ComImport, Guid("71C6E74C-0F28-11D8-A82A-00065B84435C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ITfInputProcessorProfileMgr
        {
            void ActivateProfile();
            [PreserveSig]
            int DeactivateProfile(uint dwProfileType, ushort langid, ref Guid clsid, ref Guid guidProfile, IntPtr hkl,
                uint dwFlags);
            void GetProfile();
            void EnumProfiles();
            void ReleaseInputProcessor();
            void RegisterProfile();
            void UnregisterProfile();
            [PreserveSig]
            int GetActiveProfile(ref Guid catid, out TF_INPUTPROCESSORPROFILE profile);
        }

        /// <summary>
        /// Switches the keyboard input method (IME) active in this process off, leaving the plain
        /// keyboard layout. Nothing happens when no input method is active, or off Windows.
        /// </summary>
        public static void DeActiveInputMethod()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            var manager = (ITfInputProcessorProfileMgr) Activator.CreateInstance(
                Type.GetTypeFromCLSID(CLSID_TF_InputProcessorProfiles));
            try
            {
                var category = GUID_TFCAT_TIP_KEYBOARD;
                if (manager.GetActiveProfile(ref category, out var profile) != 0 ||
                    profile.dwProfileType != TF_PROFILETYPE_INPUTPROCESSOR)
                {
                    return;
                }
                manager.DeactivateProfile(profile.dwProfileType, profile.langid, ref profile.clsid,
                    ref profile.guidProfile, profile.hkl, TF_IPPMF_FORPROCESS);
            }
            finally
            {
                Marshal.ReleaseComObject(manager);
            }
        }
    }
}
