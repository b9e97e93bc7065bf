using System;

namespace Quadarix.Windows.Forms.CF.Interfaces
{
    /// <summary>
    /// Interface must be implemented to download the file
    /// </summary>
    public interface IDownloadFileProgressView : IForm
    {
        int Progress
        {
            get;
            set;
        }

        int FileSize
        {
            get;
            set;
        }
    }
}
