/// <summary>
/// Contract for a user with a settable identifier and name.
/// </summary>
public interface IUser
{
    string Id { get; set; }

    string Name { get; set; }
}
