using Firebase.Database;

namespace ThirdInnerSdk
{
    /// <summary>
    /// The game's Firebase database: the reference of its root node.
    /// </summary>
    public class Database
    {
        private static readonly Database _inst = new Database();

        public static Database inst
        {
            get { return _inst; }
        }

        public DatabaseReference rootReference { get; private set; }

        public void Init(string url, string rootName)
        {
            rootReference = FirebaseDatabase.GetInstance(url).GetReference(rootName);
        }
    }
}
