/*
 * Holds one snapshot or file entry as public string fields: snapshot metadata such as time,
 * parent, host, user and ids, then an entry's name, type, ownership, size, mode and timestamps,
 * with no behavior or validation.
 */
namespace FennoLin
{
    public class SnapView
    {
        public string  time  ;
       public string  parent  ;
       public string tree ;
        public string[] paths  ;
        public string hostname  ;
        public string  username  ;
        public string  id  ;
        public string short_id  ;

        public string  name  ;
        public string  type  ;
        public string  path  ;
        public string uid ;
        public string  gid  ;
public string size;
        public string  mode  ;
        public string  permissions  ;
        public string  mtime  ;
        public string  atime  ;
        public string  ctime  ;

        public string struct_type;
    }
}
