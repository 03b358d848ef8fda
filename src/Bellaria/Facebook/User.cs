namespace Bellaria.Facebook
{
    /// <summary>
    /// Profile of the player or of a friend. Email, gender and birthday are only requested for the
    /// player, so friends leave them null.
    /// </summary>
    public class User : GlobalUser
    {
        #region Fields

        // The first/last name of the player, without any middle name. 
        public string FirstName;
        public string LastName;
        public string Email;

        // Valid values are "male", "female" or the read custom gender
        public string Gender;

        // The birthday of the player
        public string Birthday; // MM/DD/YYYY
        #endregion
    }
}
