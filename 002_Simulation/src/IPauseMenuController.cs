/// <summary>
/// The pause menu's controller as its widget drives it: the widget hands itself over and passes
/// on each button click (PauseMenuController, PauseMenuPresenter).
/// </summary>
public interface IPauseMenuController
{
    PauseMenuWidget pauseMenu { set; }
    void Clicked(ButtonType button);
}
