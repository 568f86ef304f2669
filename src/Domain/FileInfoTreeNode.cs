/*
 * Tree node that shows a trace file's name as its text and keeps the whole file record for later
 * lookup.
 */
using System.Windows.Forms;
using IpPbx.Web.Model;

namespace IpPbx.RemoteAdminConnector.Domain
{
    public class FileInfoTreeNode: TreeNode
    {
        public FileInfoTreeNode(TraceFileInfo fileInfo)
            :  base(fileInfo.Name)
        {
            FileInfo = fileInfo;
        }

        public TraceFileInfo FileInfo { get; }
    }
}
