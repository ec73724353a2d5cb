/*
 * Keeps a static key-to-text table of interface strings in one of two languages, chosen from a
 * stored preference. On first run, when no preference exists yet, the device's system language
 * sets that preference. Awake fills the table. Other scripts then read entries by key, as the
 * loading screens do for their titles. Any code that changes the "Lang" preference can call
 * SelectLang again to rebuild the table in the new language. The table stays empty until
 * SelectLang has run.
 */
using UnityEngine;
using System.Collections;

public class Lang : MonoBehaviour {
	
	/// <summary>
	/// Shared by every script through the class, not per instance, so it keeps its contents across
	/// scenes once filled. Keys are plain strings and values are boxed strings. Reading a key that
	/// is absent returns null, which the callers' "" + concatenation turns into empty text.
	/// </summary>
	public static Hashtable mess = new Hashtable();

	/// <summary>
	/// Runs when this component's object wakes, which in Unity comes before any Start in the same
	/// scene load, so Start methods such as those of the loading screens see a filled table.
	/// </summary>
	void Awake () {
        SelectLang();
	}

	/// <summary>
	/// Works in two phases: first make sure a "Lang" preference exists, then clear and refill the
	/// table for the stored value.
	/// </summary>
	public static void SelectLang () {
		// Only runs the first time; after that the stored choice wins even if the system language
		// changes.
		if (!PlayerPrefs.HasKey ("Lang")) {
			string systemLang = Application.systemLanguage.ToString();

			// Maps the language enum's name to the stored index: "Russian" gives 0 and "English"
			// gives 1.
			switch (systemLang) {
			case "Russian":
				PlayerPrefs.SetInt ("Lang", 0);
				break;
			case "English":
				PlayerPrefs.SetInt ("Lang", 1);
				break;
			// Every other system language, for example German, falls back to index 1, the same as
			// English.
			default:
				PlayerPrefs.SetInt ("Lang", 1);
				break;
			}

		}
		
		// Clearing is required because Hashtable.Add throws on a key that is already present, so a
		// second call without it would fail on the first entry.
		mess.Clear ();
		// Reads the value back from the preference rather than from the switch above, so a value
		// stored earlier by other code is used as is.
		int lang = PlayerPrefs.GetInt ("Lang");
        
		// Only 0 and 1 have cases; any other stored number leaves the table empty, and every
		// lookup then yields empty text.
		switch (lang) {
		// Index 0: both branches add the same set of keys in the same order, so any key a caller
		// reads exists in either language.
		case 0:
            mess.Add ("lang", "Русский");
			mess.Add ("lang.", "Русс.");
			mess.Add ("language", "Язык");
			mess.Add ("startgame", "Старт");
			mess.Add ("settings", "Настройки");
			mess.Add ("exit", "Выйти из игры");
			mess.Add ("exit2", "Выход");
			mess.Add ("qualitytexture", "Качество текстур");
			mess.Add ("amountdecor", "Кол-во декораций");
			mess.Add ("sound", "Звук");
			mess.Add ("reset", "Сбросить");
			mess.Add ("save", "Сохранить");
			mess.Add ("please_wait", "Пожалуйста, подождите");
			mess.Add ("loading_preloader", "Идет загрузка вашей любимой игры");
			mess.Add ("progress_load_game", "Идет загрузка уровня");
			// This title is identical in both languages.
			mess.Add ("gamename", "Offroad Track Simulator 4x4");
			mess.Add ("pleasetouchscreen", "Нажмите на экран чтобы продолжить...");
			mess.Add ("titlemap", "Выбор трассы");
			mess.Add ("titlemode", "Выбор режима");
			mess.Add ("titleamountcheck", "Чекпоинтов");
			mess.Add ("titletime", "Лучшее время");
			mess.Add ("titleaward", "Вознаграждение");
			mess.Add ("garage", "Гараж");
			mess.Add ("startgame1", "Начать");
			mess.Add ("score1", "Очков");
			mess.Add ("endroundtitle", "Конец заезда");
			mess.Add ("endroundtime", "Время заезда");
			mess.Add ("endroundaward", "Получено очков");
			mess.Add ("rating", "Рейтинг");
			mess.Add ("failtrailerrotation", "Вы опрокинули груз");
			mess.Add ("trailerdejoint", "Вы потеряли груз");
			mess.Add ("cardown", "Вы упали в бездонную пропасть");
			mess.Add ("notallcheckpoints", "Вы собрали не все чекпоинты, вернитесь и соберите их");
			mess.Add ("attention", "Внимание");
			mess.Add ("invite_error0", "Вы успешно активировали приглашение друга. Вам выдано 3000 очков.\nУдачной игры!");
			mess.Add ("invite_error1", "Такого кода не существует.");
			mess.Add ("invite_error2", "Данного пользователя уже приглашали в игру.\nТак же пользователь который ранее приглашал в игру своих друзей не может стать приглашенным.");
			mess.Add ("pause", "Пауза");
			mess.Add ("on.", "Вкл.");
			mess.Add ("off.", "Выкл.");
			mess.Add ("continue", "Продолжить");
			mess.Add ("inmenu", "В меню");
			mess.Add ("lastcheckpoint", "Вернуться к последнему чекпоинту");
			mess.Add ("back", "Назад");
			mess.Add ("invite_friend", "Пригласить друга");
			mess.Add ("blocknews", "Новостной блок");
			mess.Add ("version_actual", "Актуально");
			mess.Add ("version_none_actual", "Обновить");
			mess.Add ("title_invite", "Система приглашений");
			mess.Add ("descript_invite", "За каждый инвайт мы даем +3000 очков.");
			mess.Add ("mycode_invite", "Ваш инвайт код:");
			mess.Add ("friendcode_invite", "Введите инвайт код друга:");
			mess.Add ("pl_friendcode_invite", "Инвайт код друга...");
			mess.Add ("send", "Отправить");
			mess.Add ("restart", "Рестарт");
			mess.Add ("ressetingcheck", "Желаете вернуться к последнему чекпоинту?");
			mess.Add ("nonecar", "На данный момент у вас не куплено не одной машины, зайдите в гараж и купите их!");
			mess.Add ("mode0", "Свободный");
			mess.Add ("mode1", "С грузом(вверх)");
			mess.Add ("mode2", "Без груза(вверх)");
			mess.Add ("mode3", "С грузом(вниз)");
			mess.Add ("mode4", "Без груза(вниз)");
			mess.Add ("freecam", "Свободная камера");
			mess.Add ("manageaccel", "Управление акселерометром");
			mess.Add ("help_ads", "Данная опция уберет абсолютно всю рекламу в игре, навсегда!");
			mess.Add ("help_x2", "Данная опция увеличит количество получаемых очков за любую трассу в 2 раза.");
			mess.Add ("help_x4", "Данная опция увеличит количество получаемых очков за любую трассу в 4 раза.");
			mess.Add ("help_x6", "Данная опция увеличит количество получаемых очков за любую трассу в 6 раз.");
			mess.Add ("shop", "Магазин");
			break;
		// Index 1, also used for every unrecognised system language on first run.
		case 1:
			mess.Add ("lang", "English");
			mess.Add ("lang.", "Eng.");
			mess.Add ("language", "Language");
			mess.Add ("startgame", "Start");
			mess.Add ("settings", "Settings");
			mess.Add ("exit", "Exit");
			mess.Add ("exit2", "Exit");
			mess.Add ("qualitytexture", "Quality texture");
			mess.Add ("amountdecor", "Amount decor");
			mess.Add ("sound", "Sound");
			mess.Add ("reset", "Reset");
			mess.Add ("save", "Save");
			mess.Add ("please_wait", "Please, wait");
			mess.Add ("loading_preloader", "Loading your favorite games");
			mess.Add ("progress_load_game", "Loading level");
			mess.Add ("gamename", "Offroad Track Simulator 4x4");
			mess.Add ("pleasetouchscreen", "Tap the screen to continue ...");
			mess.Add ("titlemap", "Selecting tracks");
			mess.Add ("titlemode", "Selecting mode");
			mess.Add ("titleamountcheck", "Checkpoints");
			mess.Add ("titletime", "Best time");
			mess.Add ("titleaward", "Award");
			mess.Add ("garage", "Garage");
			mess.Add ("startgame1", "Start");
			mess.Add ("score1", "Score");
			mess.Add ("endroundtitle", "Late arrival");
			mess.Add ("endroundtime", "Time track");
			mess.Add ("endroundaward", "Obtained points");
			mess.Add ("rating", "Rating");
			mess.Add ("failtrailerrotation", "You overturned cargo");
			mess.Add ("trailerdejoint", "You lost cargo");
			mess.Add ("cardown", "You fell into a bottomless pit");
			mess.Add ("notallcheckpoints", "You do not have collected all the checkpoints, go back and collect them");
			mess.Add ("attention", "Attention");
			mess.Add ("invite_error0", "You have successfully activated the invitation to a friend. You are given 3000 points. \n Good Luck game!");
			mess.Add ("invite_error1", "Such code does not exist.");
			mess.Add ("invite_error2", "The user has already been invited to the game. \n The user who had previously invited his friends to the game can not be invited.");
			mess.Add ("pause", "Pause");
			mess.Add ("on.", "On");
			mess.Add ("off.", "Off");
			mess.Add ("continue", "Continue");
			mess.Add ("inmenu", "Menu");
			mess.Add ("lastcheckpoint", "Back to the last checkpoint");
			mess.Add ("back", "Back");
			mess.Add ("invite_friend", "Invite friend");
			mess.Add ("blocknews", "News block");
			mess.Add ("version_actual", "Actual");
			mess.Add ("version_none_actual", "Update");
			mess.Add ("title_invite", "The system prompts");
			mess.Add ("descript_invite", "For each invite we give 3000 points.");
			mess.Add ("mycode_invite", "Your invite code:");
			mess.Add ("friendcode_invite", "Enter friend invite code:");
			mess.Add ("pl_friendcode_invite", "Invites other code ...");
			mess.Add ("send", "Send");
			mess.Add ("restart", "Restart");
			mess.Add ("ressetingcheck", "Would you like to return to the last checkpoint?");
			mess.Add ("nonecar", "At this point you have not purchased not one car, go to the garage and buy them!");
			mess.Add ("mode0", "Freeride");
			mess.Add ("mode1", "Loaded(up)");
			mess.Add ("mode2", "Without load(up)");
			mess.Add ("mode3", "With load(down)");
			mess.Add ("mode4", "Without load(down)");
			mess.Add ("freecam", "Free camera");
			mess.Add ("manageaccel", "Management accelerometer");
			mess.Add ("help_ads", "This option will remove absolutely all the ads in the game forever!");
			mess.Add ("help_x2", "This option will increase the number of points awarded for any track in x2.");
			mess.Add ("help_x4", "This option will increase the number of points awarded for any track in x4.");
			mess.Add ("help_x6", "This option will increase the number of points awarded for any track in x6.");
			mess.Add ("shop", "Shop");
			break;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
