namespace Util
{
    /// <summary>
    /// One shared instance, made on first use; its Init runs once, right after it is made.
    /// </summary>
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Stored before Init, so Init may already read Instance.
                    _instance = new T();
                    _instance.Init();
                }
                return _instance;
            }
        }

        protected abstract void Init();
    }
}
