/*
 * A mutable holder for four strings: image path, icon path, title and version. Each starts as an
 * empty string, so reading an unset property returns "" rather than null. The setters store
 * whatever they are given, null included.
 */
using System;

namespace SysFrame.util
{
    public class CustomProperties
    {
        public CustomProperties()
        {
        }
        #region Member Variable
        private string _ImagePath = "";
        private string _IconPath = "";
        private string _Title = "";
        private string _Version = "";
        #endregion

        #region Property
        public string ImagePath
        {
            get
            {
                return _ImagePath;
            }
            set
            {
                _ImagePath = value;
            }
        }
        public string IconPath
        {
            get
            {
                return _IconPath;
            }
            set
            {
                _IconPath = value;
            }
        }
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }
        #endregion
    }
}
