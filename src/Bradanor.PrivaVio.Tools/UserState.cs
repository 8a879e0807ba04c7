/*
 * Carries the file name, folder name, counter, Picasa feed and operation kind for one photo
 * operation.
 */
using Google.GData.Photos;

namespace Bradanor.PrivaVio.Tools
{
    public class UserState
    {
        public enum OperationType {upload, download, downloadList, query, queryForBackup};
        public string filename;
        public OperationType opType;
        public PicasaFeed feed;
        public int counter;
        public string foldername;
    }
}
