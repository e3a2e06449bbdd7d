//Every UI that the UIController can hand the input to
public interface IControllableUI
{
    void OnXButtonPress();
    void OnCircleButtonPress();
    void OnSquareButtonPress();
    void OnTriangleButtonPress();
    void OnSelectButtonPress();
    void OnStartButtonPress();
    void OnAnyButtonPress();

    void Navigate(int _x, int _y);//_x : -1 left / 1 right, _y : -1 up / 1 down
    void ChangeUIPage(int _pageDir);

    bool canInput();
    bool canNavigate();
}
