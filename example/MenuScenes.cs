/*
 * Builds the four menu scenes, which Scenes.Register maps to the names "logo", "title", "select"
 * and "e_score". Each builder makes its objects with the Build helpers and hands them to one
 * manager component through its public fields, so the manager finds everything wired when it
 * starts. Pictures that appear later are built inactive or with alpha 0, ready for the managers to
 * reveal them.
 */
using UnityEngine;

/// <summary>The menu scenes: logo, title, select and the score scene.</summary>
public static partial class Scenes
{
    static void LogoScene()
    {
        Build.Obj("Logo", 0, 0).AddComponent<Logo>();
    }

    /// <summary>Both cars on an endless road: terrain pieces 33.7 apart leapfrog, the background
    /// scrolls under the camera, titles and the start button ride on the camera.</summary>
    static void TitleScene()
    {
        // The title manager sits on the camera, so the titles, button and backgrounds parented to
        // it move with the camera.
        var cam = UiCamera(5, 0);
        var title = cam.AddComponent<TitleManage>();
        title.m_ChineseTitle = Build.Sprite("ChineseTitle", 5, 12, cam);
        title.m_EnglishTitle = Build.Sprite("EnglishTitle", 5, 12, cam);
        title.m_Button = Build.Box("StartButton", 5, -2.5f, 4, 1.5f, cam, "UI");
        title.m_Button.GetComponent<SpriteRenderer>().sortingOrder = 50;
        // Backgrounds start at x 5 and 38.7; terrain pieces at 20, 53.7, 87.4 and 121.1.
        for (int i = 0; i < 2; i++)
            Build.Sprite("Background" + (i + 1), 5 + 33.7f * i, 0, cam).AddComponent<TitleBackground>();
        for (int i = 0; i < 4; i++)
            Build.Box("Terrain" + (i + 1), 20 + 33.7f * i, -3, 1, 10).AddComponent<TitleTerrain>();

        // Build.Body leaves both cars with gravity scale 0; each car's COM object sits 0.3 below
        // the car's centre.
        var police = Build.Box("PoliceCar", 0, -3, 3, 1.5f, null, "Police", true);
        title.m_PoliceCar = Build.Body(police, 20);
        title.pCarCOM = Build.Obj("COM", 0, -3.3f, police).transform;
        var bandit = Build.Box("BanditCar", 8, -3, 3, 1.5f, null, null, true);
        title.m_BanditCar = Build.Body(bandit, 20);
        title.bCarCOM = Build.Obj("COM", 8, -3.3f, bandit).transform;
        // Skel is left at its default here, so the boss skeleton is enabled and rides in the
        // bandit car.
        title.bossSA = Skel("Boss", 8, -2, bandit);
    }

    /// <summary>Five vehicle buttons (tag "UI") with their car pictures; locks on the middle three.</summary>
    static void SelectScene()
    {
        UiCamera(0, 0);
        var select = Build.Obj("SelectManage", 0, 0).AddComponent<SelectManage>();
        select.m_Cars = new SpriteRenderer[5];
        select.m_Locks = new GameObject[3];
        for (int i = 0; i < 5; i++)
        {
            // Buttons are 3.5 apart across the screen: x = -7, -3.5, 0, 3.5 and 7.
            float x = -7 + 3.5f * i;
            select.m_Buttons[i] = Build.Box("Button" + (i + 1), x, 0, 3, 3, null, "UI");
            select.m_Cars[i] = Build.Sprite("Car" + (i + 1), x, 0, select.m_Buttons[i]).GetComponent<SpriteRenderer>();
            // Only buttons 2 to 4 get a lock, so m_Locks[0] belongs to Button2 and m_Locks[2] to
            // Button4.
            if (i >= 1 && i <= 3)
            {
                select.m_Locks[i - 1] = Build.Sprite("Lock" + (i + 1), x, -1.5f, select.m_Buttons[i]);
                select.m_Locks[i - 1].SetActive(false);
            }
        }
        Build.Obj("MS_Select", 0, 0).AddComponent<MS_Select>().selectManage = select;
    }

    /// <summary>Badges, five henchman plates (one picture per level each), and per level the
    /// boss body (hidden) and his shadow (clear), with the cage door above its place.</summary>
    static void ScoreScene()
    {
        UiCamera(0, 0);
        var score = Build.Obj("ScoreSceneManages", 0, 0).AddComponent<ScoreSceneManages>();
        score.badge = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            score.badge[i] = Build.Sprite("Badge" + (i + 1), -4 + 4 * i, 3);
            score.badge[i].SetActive(false);
        }
        score.dinosaurPlate = new DinosaurPlate[5];
        for (int i = 0; i < 5; i++)
        {
            var plate = Build.Sprite("Plate" + (i + 1), -7 + 3.5f * i, 0).AddComponent<DinosaurPlate>();
            plate.sign = Build.Sprite("Sign", -7 + 3.5f * i, 0, plate.gameObject);
            plate.dinosaurs = new GameObject[5];
            // Each plate holds one hidden dinosaur picture per level, all at the plate's own spot.
            for (int k = 0; k < 5; k++)
            {
                plate.dinosaurs[k] = Build.Sprite("Dinosaur" + (k + 1), -7 + 3.5f * i, 0, plate.gameObject);
                plate.dinosaurs[k].SetActive(false);
            }
            score.dinosaurPlate[i] = plate;
        }
        score.BossBody = new GameObject[5];
        score.BossShadow = new GameObject[5];
        // Index i is the level: the five bodies and shadows are stacked at the same point under
        // the cage.
        for (int i = 0; i < 5; i++)
        {
            score.BossBody[i] = Build.Sprite("BossBody" + (i + 1), 5, -3);
            score.BossBody[i].SetActive(false);
            score.BossShadow[i] = Build.Sprite("BossShadow" + (i + 1), 5, -3);
            score.BossShadow[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        var cage = Build.Obj("Cage", 5, -3);
        // The door hangs 3 above the cage, at y = 0.
        score.cageDoor = Build.Sprite("CageDoor", 5, 0, cage);
    }
}
