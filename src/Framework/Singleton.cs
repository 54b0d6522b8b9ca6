/// <summary>
/// One shared instance, made on first use; the loaded save may replace it.
/// </summary>
public class Singleton<T> where T : new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
        set { instance = value; }
    }

    public virtual void Update(float time) { }
}
