/*
 * Describes one disk image format by a display name, the string kept in VboxManageArgument, and a
 * file extension without a leading dot. GetAvailableTypes returns a fixed set of four such
 * formats. ToString turns an instance into a display name followed by a wildcard pattern.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace lorvalia.Ralsanor.CloneVDIGUI.VBoxHelpers
{
    internal class VBoxImageFormatType
    {
        public static List<VBoxImageFormatType> GetAvailableTypes()
        {
            // A new list is built on every call, so a caller can change it without affecting later
            // calls.
            List<VBoxImageFormatType> types = new List<VBoxImageFormatType>();
            types.Add(new VBoxImageFormatType("VirtualBox disk image", "VDI", "vdi"));
            types.Add(new VBoxImageFormatType("VMWare disk image", "VMDK", "vmdk"));
            types.Add(new VBoxImageFormatType("VirtualPC disk image", "VHD", "vhd"));
            types.Add(new VBoxImageFormatType("Raw disk data" , "RAW", "raw"));
            return types;
        }

        public string Extension { get; private set; }
        public string VboxManageArgument { get; private set; }
        public string FormatName { get; private set; }

        /// <summary>
        /// argument and extension are required, and extension must not start with a dot because
        /// ToString adds "*." itself.
        /// </summary>
        public VBoxImageFormatType(string formatName, string argument, string extension)
        {
            if (string.IsNullOrEmpty(argument))
            {
                throw new ArgumentNullException("argument", "The argument parameter must not be null or empty.");
            }
            if (string.IsNullOrEmpty(extension))
            {
                throw new ArgumentNullException("extension", "The extension parameter must not be null or empty.");
            }
            if (extension.StartsWith(".", StringComparison.Ordinal))
            {
                throw new ArgumentException("the extension must not start with a dot character.", "extension");
            }
            // A null or empty formatName falls back to argument, so ("", "VDI", "vdi") gives
            // FormatName "VDI".
            if (string.IsNullOrEmpty(formatName))
            {
                formatName = argument;
            }
            this.FormatName = formatName;
            this.VboxManageArgument = argument;
            this.Extension = extension;
        }

        public override string ToString()
        {
            // For example, the VDI entry renders as "VirtualBox disk image (*.vdi)".
            return string.Format(CultureInfo.CurrentCulture, "{0} (*.{1})", FormatName, Extension);
        }
    }
}
