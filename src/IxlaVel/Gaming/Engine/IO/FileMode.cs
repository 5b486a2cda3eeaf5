/*
 * Selects whether a file is overwritten, appended to, or opened as it exists.
 */
namespace IxlaVel.Gaming.Engine.IO
{
    public enum FileMode
    {
        /// <summary>
        /// overwite exisiting file 
        /// </summary>
        CreateOverwirte,
        Append,
        /// <summary>
        /// open exisiting file
        /// </summary>
        Open
    }


}
