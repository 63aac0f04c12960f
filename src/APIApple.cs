/// <summary>
/// Declares an APIBase subclass with an empty body, so it adds nothing.
/// </summary>
public class APIApple : APIBase {
}
