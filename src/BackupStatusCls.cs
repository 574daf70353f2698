namespace FennoLin
{
    /// <summary>
    /// One line of "backup --json" output.
    /// </summary>
    public class BackupStatusCls
    {
        public string message_type;
        public double percent_done;
        public long total_bytes;
        public long bytes_done;
    }
}
