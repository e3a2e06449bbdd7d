/// <summary>
/// Declares an empty class whose MEMBER region holds no fields or methods.
/// </summary>
public class DialogDataManager {
    #region MEMBER
        
    #endregion
}
