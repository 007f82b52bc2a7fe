// Starts the game: 0Start first, then one typed command a line until the input ends or the game quits.
Host.Run(System.Console.In, "PlayerPrefs.txt");
