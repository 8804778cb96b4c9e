// Stand-in for the Firebase SDK core (Firebase): the dependency check answers at once with the
// stand-in control dependencyStatus; the exceptions carry what the game reads.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available, UnavailableDisabled, UnavailableInvalid, UnavilableMissing, UnavailablePermission,
        UnavailableUpdaterequired, UnavailableUpdating, UnavailableOther
    }

    public class FirebaseApp
    {
        /// <summary>
        /// Stand-in control: what CheckAndFixDependenciesAsync answers.
        /// </summary>
        public static DependencyStatus dependencyStatus = DependencyStatus.Available;

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(dependencyStatus);
        }
    }

    public class FirebaseException : Exception
    {
        public FirebaseException(int errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }

    public class InitializationException : Exception
    {
    }
}
