/*
 * Draws the title menu with Unity's immediate-mode GUI and passes the chosen game mode to the game
 * scene. Start fills a two-language text table, picks the row from the system language, and
 * restores the user name and division ratio from PlayerPrefs into Basement. OnGUI draws one of
 * four screens chosen by the menuPage string. Its buttons either switch pages or start coroutines
 * that play a click, wait 0.4 seconds, and then load the "main" scene or quit. The leaderboard
 * page sends score requests to components on the same GameObject, and PutScoreResult turns the
 * answers into that page's text.
 */
using UnityEngine;
using System.Collections;
using App42.ScoreBoard;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {

	
	//GUI skins
	public GUISkin[] guiski;	
	//AudioClip
	public AudioClip audiofile;

	//for pause system
	private bool paused = false;
	private bool GuiOn = true;
	/// <summary>
	/// Holds "main", "leaderboard", "instructions" or "settings"; any other value draws nothing.
	/// </summary>
	private string menuPage = "main";
	/// <summary>
	/// The field initializer copies Basement.Division when the component is created; Start replaces
	/// it with the stored or default ratio.
	/// </summary>
	public int hSliderValue = (int)Basement.Division;
	private Vector2 scrollPosition = Vector2.zero;
	public string UserNameString = "Unknown   ";
	private bool UserNameSaved = false;
	private int usrhighscore = 0;
	private string leaderboardlabl = string.Empty;
	/// <summary>
	/// Copy of the GameSaved key, read once in Start; a value of 1 shows the continue button.
	/// </summary>
	private int HasSomethingToLoad;

	//Game titles
	public static string[,] Titles_array = new string[2, 30];
	/// <summary>
	/// Row index into Titles_array: 0 for the Russian texts, 1 for the English ones. It is static
	/// so PauseGame reads the same texts.
	/// </summary>
	public static int Current_Language = 0;

	void Start () {
		//Titles settings. Language def/change
		FillTitles(Application.systemLanguage);
		// Pads short names with spaces to 10 characters, so "Ann" gains 7 spaces. The default name
		// is already 10 wide and passes through unchanged.
		if (UserNameString.Length < 10)
		{
			UserNameString = UserNameString + "          ".Substring(0, 10 - UserNameString.Length);
		}
		Basement.UsrName = UserNameString;
		// A name saved in Settings replaces the padded default.
		if (PlayerPrefs.GetString("username") != string.Empty)
		{
			UserNameString = PlayerPrefs.GetString("username");
			Basement.UsrName = UserNameString;
		}
		// PlayerPrefs.GetInt returns 0 for a missing key, so on the first run the ratio stays 5
		// and 5 is stored. Later runs use the stored value.
		Basement.Division = 5;
		if (PlayerPrefs.GetInt("Ratio") != 0)
		{
			Basement.Division = PlayerPrefs.GetInt("Ratio");
			hSliderValue = (int)Basement.Division;
		}
		else { hSliderValue = 5; PlayerPrefs.SetInt("Ratio", 5); }
		//save/continue
		HasSomethingToLoad = PlayerPrefs.GetInt("GameSaved");

	}


	/// <summary>
	/// Both language rows are always filled; the system language only picks which row is shown, and
	/// any language other than Russian gets English. Index meanings match across the rows, e.g. 0
	/// is the first menu button and 29 the continue label.
	/// </summary>
	private void FillTitles(SystemLanguage syslang)
	{
		//RUSSIAN
	//--menu--
		Titles_array[0,0] = "Новая игра";
		Titles_array[0,1] = "Настройки";
		Titles_array[0,2] = "Инструкция";
		Titles_array[0,3] = "Выйти";
	//--instructions--
		Titles_array[0,4] = "Инструкция:\nЦель игры - набрать как можно больше очков, очищая строчки и столбцы с цифрами.\n Как играть:\nНеобходимо складывать цифры таким образом, чтобы пара двух рядомстоящих цифр по горизонтали или по вертикали давали в сумме число кратное числу, указанному слева на экране. \nПри этом цифры сокращаются, давая Вам дополнительные очки. Чем больше очков вы набираете, тем выше становится скорость опускания цифр, тем меньше времени у вас на раздумья. \nПосле запуска игры вы можете выбрать кратность от 2 до 9. По умолчанию она установлена на 5.Экспериментируйте с этим коэффициентом, добавляя сложность в игре. \nВаш резуьтат будет заноситься в таблицу рекордов. \nВы можете отобразить ТОП10 лучших результатов, а также Ваш наилучший результат.\nЕсть возможность записи и продолжения игры.\n  Движение цифр:\n Вы можете двигать опускающиеся вниз цифры смахивающим жестом (движение пальца вниз по экрану).  Смахивающий жест слева направо передвигает цифру вправо. Смахивающий жест справо налево передвигает цифру влево.\n\nУдачной игры!";
		Titles_array[0,5] = "Назад";
	//--settings--
		Titles_array[0,6] = "Настройки:";
		Titles_array[0,7] = "Кратность = ";
	//--leaderboard--
		Titles_array[0,8] = "ОЧКИ : ";
		Titles_array[0,9] = "ВАШ МАКСИМУМ: ";
		Titles_array[0,10] = "У\nР\nО\nВ\nЕ\nН\nЬ\n:\n";
		Titles_array[0,11] = "К\nР\nТ\nН\nО\nС\nТ\nЬ\n:\n";
		Titles_array[0,12] = "М Е Н Ю";
		Titles_array[0,13] = "Назад";
		Titles_array[0,14] = "Заново";
		Titles_array[0,15] = "В меню";
		Titles_array[0,16] = "ИГРА ОКОНЧЕНА";
		Titles_array[0,17] = "Очки: ";
		Titles_array[0,18] = "У Р О В Е Н Ь : ";
		Titles_array[0,19] = "Ваш отзыв";
	//Username
		Titles_array[0,20] = "Имя пользователя:";
	//highscores
		Titles_array[0,21] = "Доска почета";
		Titles_array[0,22] = "Имя       ";
		Titles_array[0,23] = "Результат";
		Titles_array[0,24] = "Десятка лучших";
		Titles_array[0,25] = "Ваш лучший результат:";
		Titles_array[0,26] = "\n\n\nОжиание данных...";
		Titles_array[0,27] = "Кратность: ";
	//save-continue
		Titles_array[0, 28] = "Сохранить";
		Titles_array[0, 29] = "Продолжить";

	//ENGLISH
	//--menu--
		Titles_array[1,0] = "Play";
		Titles_array[1,1] = "Settings";
		Titles_array[1,2] = "How to play";
		Titles_array[1,3] = "Exit";
	//--instructions--
		Titles_array[1,4] = "Instructions:\nThe goal is to get the highest score by clearing rows of digits.\n How to play:\n In the game you have to put digits so that the pair of two digits standing near each other horizontally or vertically gives the sum that can be divided without a remainder by number that is shown on the left of the screen.\nIn this case the figures will disappear, giving you extra points. The more points you get, the higher the rate of the game , the less time you have to think.\nAfter starting the game you can choose the ratio of division from 2 to 9. By default it is set to 5.\nYour result will be recorded in the leader board . \nYou can display the TOP10 best results, as well as your best result.\nIt is possible to save and continue the game .\n You can move falling digits by a swipe gesture. A swipe from the left to the right will move a falling digit to the right. A swipe from the right to the left will move a falling digit to the left.\n\nGood luck!";
		Titles_array[1,5] = "Back";
	//--settings--
		Titles_array[1,6] = "Settings:";
		Titles_array[1,7] = "Ratio = ";
	//--leaderboard--
		Titles_array[1,8] = "YOUR SCORE : ";
		Titles_array[1,9] = "BEST SCORE : ";
		Titles_array[1,10] = "L\nE\nV\nE\nL\n:\n";
		Titles_array[1,11] = "R\nA\nT\nI\nO\n:\n";
		Titles_array[1,12] = "M E N U";
		Titles_array[1,13] = "Return";
		Titles_array[1,14] = "Restart";
		Titles_array[1,15] = "Main menu";
		Titles_array[1,16] = "GAME OVER";
		Titles_array[1,17] = "Your score: ";
		Titles_array[1,18] = "L E V E L : ";
		Titles_array[1,19] = "Feedback";
	//Username
		Titles_array[1, 20] = "User name:";
	//highscores
		Titles_array[1, 21] = "Leaderboard";
		Titles_array[1, 22] = "User name";
		Titles_array[1, 23] = "Scores";
		Titles_array[1, 24] = "TOP 10 USERS";
		Titles_array[1, 25] = "Your highest score:";
		Titles_array[1, 26] = "\n\n\nWaiting for data...";
		Titles_array[1, 27] = "Ratio: ";
	//save-continue
		Titles_array[1, 28] = "Save";
		Titles_array[1, 29] = "Load game";


		if (syslang == SystemLanguage.Russian)
		{ //RUSSIAN
			Current_Language = 0;
		}
		else
		{ //ENGLISH
			Current_Language = 1;
		}

	}

	//Menu GUI
	private void OnGUI()
	{
		if (GuiOn == true)
		{
			#region MAINMENU
			if (menuPage == "main")
			{
				GUI.skin = guiski[0];
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
				// All buttons share x = width/8 and width = width/1.3, and sit at height/5 plus
				// multiples of height/8. On an 800-pixel-high screen the first button is at 160
				// and the leaderboard button at 160 + 3.6*100 = 520.
				if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f, Screen.width / 1.3f, Screen.height / 16), Titles_array[Current_Language, 0]))
				{
					StartCoroutine("StartGame");

				}
				// The continue button appears only when the GameSaved flag was 1 at Start;
				// otherwise its slot stays empty.
				if (HasSomethingToLoad == 1)
				{
					if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f + 0.6f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 16), Titles_array[Current_Language,29]))
					{
						StartCoroutine("StartLoadGame");
					}
				}
				if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f + 1.2f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 16), Titles_array[Current_Language, 1]))
				{
					audio.PlayOneShot(audiofile);
					
					menuPage = "settings";
				}
				if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f + 1.8f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 16), Titles_array[Current_Language, 2]))
				{
					audio.PlayOneShot(audiofile);
					
					menuPage = "instructions";
				}
				if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f + 3.6f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 16), Titles_array[Current_Language, 21]))
				{
					audio.PlayOneShot(audiofile);
					
					// Resetting the score and label first keeps earlier results from showing while
					// the new requests run. SendMessage with default options logs an error if no
					// component on this GameObject handles the message.
					usrhighscore = 0;
					leaderboardlabl = Titles_array[Current_Language, 26];
					transform.SendMessage("StartScore");
					transform.SendMessage("GetUserResult");
					transform.SendMessage("GetTopNRankings");
					menuPage = "leaderboard";
				}
				if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f + 4.2f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 16), Titles_array[Current_Language, 19]))
				{
					Application.OpenURL("market://details?id=com.CalneDex.Numtris");
				}
				if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f + 5.4f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 16), Titles_array[Current_Language, 3]))
				{
					StartCoroutine("ExitGame");
				}

			}
			#endregion

			#region LEADERBOARD

			else if (menuPage == "leaderboard")
			{
				GUI.skin = guiski[0];
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height*3), leaderboardlabl );
				if (GUI.Button(new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height / 8), Titles_array[Current_Language, 5]))
				{
					audio.PlayOneShot(audiofile);
					
					menuPage = "main";
				}

			}
			#endregion
			#region INSTRUCTIONS
			else if (menuPage == "instructions")
			{
				GUI.skin = guiski[0];
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
				// The view area is 13/15 of the screen high, which leaves room for the Back
				// button. The content is three screens tall and narrowed by the scrollbar thumb
				// width so the text sits beside the bar.
				scrollPosition = GUI.BeginScrollView(new Rect(0, 0, Screen.width - guiski[0].verticalScrollbarThumb.fixedWidth/2, Screen.height * 13/15), scrollPosition, new Rect(0, 0, Screen.width - guiski[0].verticalScrollbarThumb.fixedWidth, Screen.height * 3), false, true);
				GUI.Box(new Rect(0, 0, Screen.width - guiski[0].verticalScrollbarThumb.fixedWidth, Screen.height * 3), Titles_array[Current_Language, 4]);
				GUI.EndScrollView();
				if (GUI.Button(new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height / 8), Titles_array[Current_Language, 5]))
				{
					audio.PlayOneShot(audiofile);
					
					menuPage = "main";
				}

			}
			#endregion
			#region SETTINGS
			else if (menuPage == "settings")
			{
				GUI.skin = guiski[1];
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), Titles_array[Current_Language, 6]);

				GUI.Label(new Rect(Screen.width / 8, Screen.height / 10f, Screen.width / 1.3f, Screen.height / 8), Titles_array[Current_Language, 7] + hSliderValue.ToString());
				// With a thumb size of 1 between 3 and 10, the scrollbar yields values from 3 to
				// 9. The int cast truncates fractional drags, so 6.8 becomes 6.
				hSliderValue = (int)GUI.HorizontalScrollbar(new Rect(Screen.width / 8, Screen.height / 4f, Screen.width / 1.3f, Screen.height / 14), hSliderValue, 1.0f, 3.0f, 10.0f);
				// Division changes on every GUI pass while this page is open, but the Ratio key is
				// written only when Back is pressed.
				Basement.Division = hSliderValue;

				GUI.Label(new Rect(Screen.width / 8, Screen.height / 3f, Screen.width / 1.3f, Screen.height / 10), Titles_array[Current_Language, 20]);
				GUI.SetNextControlName("username");
				UserNameString = GUI.TextField(new Rect(Screen.width / 8, Screen.height / 2.5f, Screen.width / 1.3f, Screen.height / 12), UserNameString);
				// Only while the text field has focus is the name cut to 10 characters as it is
				// typed.
				if (GUI.GetNameOfFocusedControl() == "username")
				{
					UserNameSaved = false;
					if (UserNameString.Length > 10)
						UserNameString = UserNameString.Substring(0, 10);
				}
				if (GUI.Button(new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height / 8), Titles_array[Current_Language, 5]))
				{
					UserNameSaved = true;
					// An emptied field falls back to "Unknown", which the padding then widens to
					// 10 characters, so the saved name is never empty.
					if (UserNameString == string.Empty)
					{
						UserNameString = "Unknown";
					}
					if (UserNameString.Length < 10)
					{
						UserNameString = UserNameString + "          ".Substring(0, 10 - UserNameString.Length);
					}
					PlayerPrefs.SetString("username", UserNameString);
					Basement.UsrName = UserNameString;
					PlayerPrefs.SetInt("Ratio", hSliderValue);
					audio.PlayOneShot(audiofile);
					
					menuPage = "main";
				}
			}
			}
			#endregion
		}
	


	/// <summary>
	/// The 0.4-second wait lets the click sound play before the scene changes. loadgame false marks
	/// a new game, while StartLoadGame sets it true to continue a saved one.
	/// </summary>
	IEnumerator StartGame()
	{
		//Audio=============================================
		audio.PlayOneShot(audiofile);
		yield return new WaitForSeconds(0.4f);
		Basement.loadgame = false;
		Application.LoadLevel("main");
	}

	IEnumerator StartLoadGame()
	{
		//Audio=============================================
		audio.PlayOneShot(audiofile);
		yield return new WaitForSeconds(0.4f);
		Basement.loadgame = true;
		Application.LoadLevel("main");
	}
	IEnumerator ExitGame()
	{
		//Audio=============================================
		audio.PlayOneShot(audiofile);
		yield return new WaitForSeconds(0.4f);
		Application.Quit();
	}




		/// <summary>
		/// Acts only when respond.failure equals 2. A callbacktype 2 response carries the user's
		/// best score in results_out[1, 0], which is parsed, truncated and stored under
		/// "UserHighScore" plus the ratio, e.g. "UserHighScore5". A callbacktype 4 response carries
		/// names in row 0 and scores in row 1 of results_out, and these become the table rows.
		/// </summary>
		private void PutScoreResult(Respond respond)
		{
			if (respond.failure == 2)
			{
				// The label is rebuilt from scratch on each accepted response, so its table rows
				// come only from the current response.
				leaderboardlabl = string.Empty;
				if (respond.callbacktype == 2)
				{
					usrhighscore = (int)(float.Parse(respond.results_out[1, 0]));
					PlayerPrefs.SetFloat("UserHighScore" + ((int)Basement.Division).ToString(), usrhighscore);
				}
				if (respond.callbacktype == 4)
				{
					leaderboardlabl = Titles_array[Current_Language, 22] + "    " + Titles_array[Current_Language, 23] + "\n";
					int i;
					// The rows end at the first null name or at the end of the array's second
					// dimension, whichever comes first.
					for (i = 0; i < respond.results_out.GetLength(1); i++)
					{
						if (respond.results_out[0, i] != null)
						{
							// Names are cut or padded to 10 characters to align the columns. For
							// example, "Bob" with score 120 becomes "Bob" plus 7 spaces, then 4
							// spaces and "120".
							if (respond.results_out[0, i].Length > 10) { leaderboardlabl += respond.results_out[0, i].Substring(0, 10) + "    " + respond.results_out[1, i] + "\n"; }
							else
							{
								leaderboardlabl += respond.results_out[0, i] + "          ".Substring(0, 10 - respond.results_out[0, i].Length) + "    " + respond.results_out[1, i] + "\n"; 
							}
						}
						else { break; }
					}
				}
				// Wraps the rows with the title, the current ratio and the user's best score. That
				// score is 0 unless a callbacktype 2 response has arrived since the page opened.
				leaderboardlabl = Titles_array[Current_Language, 24] + "\n" + Titles_array[Current_Language, 27] + ((int)Basement.Division).ToString() + "\n\n" + leaderboardlabl + Titles_array[Current_Language, 25] + "\n" + usrhighscore.ToString();
		
			}
		}

		



}
