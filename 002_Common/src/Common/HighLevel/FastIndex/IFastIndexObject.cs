namespace Cool
{
    /// <summary>
    /// Fast index object interface, that means if you put many objects in a container,
    /// you can get a special object faster than use the object id, because you have 
    /// a id use to find the object.
    /// </summary>
    public interface IFastIndexObject
    {
        /// <summary>
        /// The setter lets a container assign the id it finds objects by.
        /// </summary>
        uint ObjID
        {
            get;
            set;
        }
    }
}
