/*
 * Base for table rows loaded in two passes: init reads only the uid so the row can be registered,
 * and loadData later reads the remaining fields through the subclass's load, continuing on the
 * same DataLine.
 */
namespace config
{
	public abstract class IdConf
	{
        string _uid;
        protected IdConf() { }

        public string getUid()
        {
            return _uid;
        }

        public int getIntUid()
        {
            return Decoder.getIntUid(_uid);
        }

	    public void init(DataLine dl)
	    {
	        _uid = Decoder.decodeString(dl);
	    }

	    public virtual void load(DataLine dl)
	    {

	    }

	    public void loadData(DataLine dl)
	    {
            load(dl);
            // If load reads too many or too few fields, the cursor misses the row's newline and
            // this throws.
            if (dl._data[dl._offset] != '\n')
	        {
	            throw new System.Exception("loadData error");
	        }
	    }

        public virtual bool IsTypeOf(string type)
        {
            return string.Compare(type, GetObjectType()) == 0;
        }

        public virtual string GetObjectType()
        {
            return "config.IdConf";
        }
	}
}
