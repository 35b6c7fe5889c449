using UnityEngine.SceneManagement;

public static class CustomLevelLoader
{
    //Загрузить сцену по имени ("menu", "SelectMenu", "game")
    public static void LoadLevel(string name)
    {
        SceneManager.LoadScene(name);
    }
}
