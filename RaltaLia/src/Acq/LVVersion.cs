/*
 * Stores a four-part version number as unsigned 16-bit fields that are set once in the constructor
 * and exposed read-only. Version formats the number as dotted text.
 */
namespace RaltaLia.Acq
{
    using System;

    class LVVersion
    {
        // Constructeur
        public LVVersion (ushort major, ushort minor, ushort build, ushort revision)
        {
            mMajor = major;
            mMinor = minor;
            mBuild = build;
            mRevision = revision;
        }

        public string Version
        {
            get
            {
                // The revision is left out of the text. Major 2, minor 5, build 17 and revision 3
                // give "2.5.17". Callers that need the fourth part must read Revision.
                return mMajor.ToString() + "." + mMinor.ToString() + "." + mBuild.ToString();
            }
        }

        public ushort MajorVersion
        {
            get
            {
                return mMajor;
            }
        }

        public ushort MinorVersion
        {
            get
            {
                return mMinor;
            }
        }

        public ushort Build
        {
            get
            {
                return mBuild;
            }
        }

        public ushort Revision
        {
            get
            {
                return mRevision;
            }
        }

        // Membres propres
        private ushort mMajor;
        private ushort mMinor;
        private ushort mBuild;
        private ushort mRevision;
    }
}
