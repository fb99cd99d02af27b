/*
 * Keeps the file extension, without a leading dot, as one constant.
 */
using System;

namespace CustomerClasses.PELVAVIOFile
{
    public class PELVAVIOFileExtension
    {
        public const String Extension = "cdo";
        
    }
}
