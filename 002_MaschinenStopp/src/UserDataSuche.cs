/*
 * Holds a user's login name and display name as two plain, freely settable string properties.
 */
namespace MaschinenStopp
{

    public class  UserDataSuche 
    {
        public string Username
        {
            get;
            set;
        }

        public string Displayname
        {
            get;
            set;
        }
    }
}
