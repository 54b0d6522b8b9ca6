/// <summary>
/// Something EntityManager updates each frame.
/// </summary>
public interface IEntity
{
    void Update(float time);
}
