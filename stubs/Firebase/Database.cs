// Stand-in for Firebase Realtime Database (Firebase.Database): an in-memory tree, one instance per
// url and one reference per path; writes complete at once.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        private static readonly Dictionary<string, FirebaseDatabase> _instances = new Dictionary<string, FirebaseDatabase>();

        private readonly Dictionary<string, DatabaseReference> _references = new Dictionary<string, DatabaseReference>();

        private FirebaseDatabase(string url)
        {
            this.url = url;
        }

        public string url { get; private set; }

        public static FirebaseDatabase GetInstance(string url)
        {
            FirebaseDatabase database;
            if (!_instances.TryGetValue(url, out database))
            {
                database = new FirebaseDatabase(url);
                _instances[url] = database;
            }
            return database;
        }

        public DatabaseReference GetReference(string path)
        {
            string key = (path ?? string.Empty).Trim('/');
            DatabaseReference reference;
            if (!_references.TryGetValue(key, out reference))
            {
                reference = new DatabaseReference(this, key);
                _references[key] = reference;
            }
            return reference;
        }
    }

    public class DatabaseReference
    {
        private readonly FirebaseDatabase _database;
        private readonly string _path;

        internal DatabaseReference(FirebaseDatabase database, string path)
        {
            _database = database;
            _path = path;
        }

        /// <summary>
        /// The last segment of the path; null for the root.
        /// </summary>
        public string Key
        {
            get { return _path.Length == 0 ? null : _path.Substring(_path.LastIndexOf('/') + 1); }
        }

        public object value { get; private set; }

        public DatabaseReference Child(string path)
        {
            return _database.GetReference(_path + "/" + path);
        }

        public Task SetValueAsync(object value)
        {
            // Only this reference keeps the value; unlike Firebase, parent and child paths do not
            // see the write.
            this.value = value;
            return Task.CompletedTask;
        }
    }
}
