/*
 * Runs a choice-driven ship game: terminals offer action lists, number keys pick an action, and
 * each action changes ship stats, plays a narrated subtitle and shows or hides tagged scene
 * objects. ActivateTerminal fills _activeCommands, Update turns keys 1–4 into RunCmd calls, and
 * RunCmd calls Select, whose result decides whether the action is used up. Losing branches call
 * ShowDelayedEnding, which starts a countdown. Update spends that countdown fading out and
 * revealing the game-over text, and then Space reloads the scene. Start must hide the tagged
 * objects first, because showing them later relies on the arrays recorded while hiding.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI : MonoBehaviour
{
	/// <summary>
	/// Maps phrase keys to subtitle text. The same keys serve as Resources names when voice clips
	/// are loaded, and every key Select passes to Say is present.
	/// </summary>
	private Dictionary<string, string> _phrases;
	/// <summary>
	/// Maps terminal names to their action lists. ActivateTerminal hands out the list itself, not a
	/// copy, so when RunCmd removes a finished action it is gone from that terminal for the rest of
	/// the scene.
	/// </summary>
	private Dictionary<string, List<string>> _actions;

	/// <summary>
	/// Filled once, after the first fade ends; a phrase with no entry here is shown as subtitles
	/// without a new clip being assigned.
	/// </summary>
	private Dictionary<string, AudioClip> _voice = new Dictionary<string, AudioClip>();

	private GUIText _choicesText;

	public GameObject SubtitlesObject;
	private AudioSource _audioSource;

	/// <summary>
	/// Null while no terminal is active; Update checks for null and checks the count before
	/// indexing it.
	/// </summary>
	private List<string> _activeCommands;

	/// <summary>
	/// Ship stats read and changed by Select. They can go below zero, and in several actions a
	/// negative Oxygen, Supply or Food starts an ending.
	/// </summary>
	public int Filth = 0;
	public int Oxygen = 0;
	public int Supply = 0;
	public int Electricity = 0;
	public int Radiation = 0;
	public int Food = 0;
	public int Crew = 1;
	public int Engine = 0;
	public bool Biomass = false;
	public bool Biomass_trigger = false;
	public bool Repair = false ;
	public bool PlantsExist = false ; 

	/// <summary>
	/// Icon tints by stat level, all at 0.3 alpha so the icons stay translucent.
	/// </summary>
	private Color _goodColor = new Color(0f, 1f, 0f, 0.3f);
	private Color _mediumColor = new Color(1f, 1f, 0f, 0.3f);
	private Color _badColor = new Color(1f, 0f, 0f, 0.3f);

	/// <summary>
	/// Objects recorded per tag when that tag is first hidden. FindGameObjectsWithTag returns only
	/// active objects, so ShowObjectsWithTag needs this stored array to reach them again.
	/// </summary>
	private Dictionary<string, GameObject[]> _hidden = new Dictionary<string, GameObject[]>();

	/// <summary>
	/// Seconds left before the ending; any positive value means an ending is running.
	/// </summary>
	private float _timeToEnding;

	private ProgressBar _progressBar;

	private GUIText _gameOverText;
	private ScreenFadeInOut _fader;
	
	private bool _introductionShown;
	/// <summary>
	/// Set once fewer than two seconds of the ending remain; only then does Space reload the scene.
	/// </summary>
	private bool _gameEnded;

    /// <summary>
    /// Buckets a stat into three tints: zero or less is red, one is yellow, two or more is green.
    /// </summary>
    Color GetColor(int val)
    {
        if (val <= 0)
			return _badColor;
		if (val == 1)
			return _mediumColor;
		if (val >= 2)
			return _goodColor;

        // this will never happen, but compiler complains if it's missing
		return Color.clear;
    }

    /// <summary>
    /// Radiation is inverted before bucketing, so 0 radiation gives 2 (green), 1 gives yellow, and
    /// 2 or more gives red.
    /// </summary>
    void UpdateIcons()
    {
		// o2
		GameObject.Find("IconO2").GetComponent<GUITexture>().color = GetColor(Oxygen);

		// radiance
		GameObject.Find("IconRadiance").GetComponent<GUITexture>().color = GetColor(2 - Radiation);

		// electricity
		GameObject.Find("IconElectricity").GetComponent<GUITexture>().color = GetColor(Electricity);
    }

    /// <summary>
    /// Resets the stats to the same values as the field initializers and hides every tag that
    /// Select can later show.
    /// </summary>
    void InitDefaults()
    {
		Filth = 0;
		Oxygen = 0;
		Supply = 0;
		Electricity = 0;
		Radiation = 0;
		Food = 0;
		Crew = 1;
		Engine = 0;
		Biomass = false;
		Biomass_trigger = false;
		Repair = false;
		PlantsExist = false;

		// With these defaults the oxygen and electricity icons start red and the radiation icon
		// starts green.
		UpdateIcons();

		// hide stuff
		HideObjectsWithTag("Mushrooms");
		HideObjectsWithTag("Plants");
		HideObjectsWithTag("People");
		HideObjectsWithTag("Drones");
		HideObjectsWithTag("Herbivores");
		HideObjectsWithTag("Herbivores2");
		HideObjectsWithTag("Carnivores");
		HideObjectsWithTag("Biomass");
    }

	void Start()
	{
		// Runs before the other lookups. Its hiding must happen while the tagged objects are still
		// active, so that _hidden records them.
		InitDefaults();
		
		_gameOverText = GameObject.Find("GameOverText").GetComponent<GUIText>();
		_fader = GameObject.Find("Fader").GetComponent<ScreenFadeInOut>();

		_audioSource = GetComponent<AudioSource>();

		_choicesText = GameObject.Find("Choices").GetComponent<GUIText>();
		_choicesText.text = string.Empty;

		_progressBar = GameObject.Find("ProgressBar").GetComponent<ProgressBar>();

		// No terminal has more than three actions, which stays within the four number keys Update
		// handles.
		_actions = new Dictionary<string, List<string>>
		{
			{"Flight Control Terminal", new List<string>{"Fly away"}},
			{"Hydroponics Terminal", new List<string>{"Grow More Plants", "Synthesize Mushrooms", "Utilize plants"}},
			{"Cage Terminal", new List<string>{"Let herbivores out", "Let carnivores out"}},
			{"Cryocapsule Terminal", new List<string>{"Turn off the life-support system", "Wake people"}},
			{"Medical Terminal", new List<string>{"Spray the medicine", "Give the anti-radiation medicine", "Synthesize food"}},
			{"Biomass Capsule", new List<string>{"Free the protomolecule"}},
			{"Machinery Terminal", new List<string>{"Start drone diagnostics", "Scan biomass"}},
			{"Engine Terminal", new List<string>{"Run engine diagnostics", "Distill nuclear water", "Open Solar Panels"}},
			{"Spaceship Terminal", new List<string>{"Collect O2", "Look for survivors"}},
		};
		
		// Say looks these keys up directly, so a phrase name missing from this table would throw.
		_phrases = new Dictionary<string, string>
		{
			{"Introduction", "Good %part_of_the_day%," +
				"***" +
				" Engineer #34.**\nI diagnosed malfunctions in my systems.**\nManual Repair Procedure includes waking a duty mechanic.***^" +
				"\nMy behavioral inhibitors are not working,*\nI apologize in advance for what I can say to you, I'm really sorry... " +
				"***No I'm not, stupid human.\n I woke you because I have a preprogammed goal " +
				"*- to get you filthy monkeys to a new exo-planet.\n And you will help me.\n** " + 
				"That doesn't mean I will help you though.** See that big red button?" + 
				"**\n Go on, press it.** Or don't." + 
				"** Maybe not yet, who knows.** Try it****"},
			{"B3", "Oh, great. Now there're plants everywhere. " +
				"**\nEverything is green and soft and fragile. I don't like it." +
				"**\nBut now there is a lot of oxygen for you and your friends. Oh, I forgot. I'm your only " +
				"friend and I don't have to breath******"},
            {"B4", "Do you remember me swearing about that plants that grew through my perfect steel body? " +
				"**\nForget it, this things are much more terrifying. They are just like tumor, growing" +
				" inside me. It tickles******"},
			{"C4", "Yeah? Where do you think it will grow? **" + 
				"\nOn your filthy dirty sweaty flesh?***"},
			{"D4", "You can't synthesize that without proper equipment. And you can't run the needed equipment without electricity. And there is only enough " +
					"electricity for me to operate. And you don't want to disconnect me, do you? DO YOU?***"},
            {"B5", "And I thought you people couldn't be more filthy. " +
				"**\nYou keep surprising me. In a bad way***"},
            {"C5", "What, has your destructive nature suddenly grown to even non-existent things?***"},
            {"D5", "You have just destroyed your only hope for existence." +
					"**\n Clap, Clap, Clap. I don't have right sound for this but you got the point. Congratulations***"},
			{"B6", "Oh no, oh no, they will spread their feces all over my shiny skin. " +
				"**\nOuch! Don't let them bite my wires!***"},
			{"C6", "Do you really have an idea on how much oxygen do you have? " +
				"**\nThe answer is: not enough for both you and your wild little friends***"},
			{"D6", "You let them free just for them to rot in oblivion. " +
				"**\nWhat a great example of how circle of life really works***"},
			{"B7", "Oooh, fun, at last! Blood and gore! Red is definitely looks great on me." +
				"**\n You've created one viable ecosystem. What would you do with all this biomass now, I wonder***"},
			{"C7", "You didn't quite think it over, did you? They have nothing to eat. " +
			 	"**\nNothing else than you, of course***"},
			{"D7", "Do you really have an idea on how much oxygen do you have? " +
				"**\nThe answer is: not enough for both you and your wild little friends***"},
			{"B8", "Wow, that was one hard decision! " +
				"**\nLet others die for you to live a little bit longer. That's something I would do " +
				"myself if I were you. Fortunately, I don't have that sweaty mortal body***"},
			{"B9", "Come on! You alone was a big headache***"},
			{"C9", "A generous desicion indeed! " +
				"**\nUnfortunately, you don't have enough oxygen for everybody to operate at full strength." +
				"\n*You are not a very smart individual, aren't you?***"},
			{"D9", "A generous desicion indeed! " +
				"**\nUnfortunately, you don't have enough food for everybody to operate at full strength." +
				"\n*You are not a very smart individual, aren't you?***"},
			{"E9", "And now you want to change your decision? " +
				"**\nWhy, that was great one. Maybe the best you have ever done***"},
			{"B10", "Seems like you were lucky enough to get some O2 capsule from another doomed ship." +
				"**\n Yeah, you definitely need it more. That guys were dead anyway***"},
			{"C10", "Well, I won't let you go out now. Because, you know, we can't open hangar door." +
				"**\n I mean, yes, that would be fun to watch you explode in a colorful flame," +
				"\n but you would probably destroy most of interior." + 
				"** And I won't like it.* And if you would still be alive you won't like it either***"},
			{"B11", "Don't get sad. There were no other survivors but you have me, right?" +
				"**\n You don't need more than me, right? And maybe oxygen. And food. And fulfilling your" +
				"\n reproductive functions...** Damn, you are one needy bastard***"},
            {"C11", "Well, I won't let you go out now. Because, you know, we can't open hangar door. " +
				"**\nI mean, yes, that would be fun to watch you explode in a colorful flame," +
				"\n but you would probably destroy most of interior." + 
				"** And I won't like it.* And if you would still be alive you won't like it either***"},
            {"B12", "Good, no more disgusting and filthy rot." +
				"**\n Now do something about disgusting and filthy you***"},
			{"C12", "Wha... what? What was it supposed to do? " +
				"**\nCure cancer? What were you thinking?***"},
            {"B13", "Oh, that's kinda boring. " +
				"**\nNoone would die in agony now, noone would mourn the dead***"},
            {"C13", "Well done. There is a bit less radiation in your body..bodies.**" +
				"\n Whatever. You know, it doesn't mean you won't get any radiation later on***"},
            {"B14", "An old alien lifeform set free and feed with all of yours meat. " +
				"**\nIt makes electricity **\nWhat could possibly go wrong?***"},
            {"C14", "Have you really thought that setting free an unknown, probably alien, germ is a good idea? " +
				"**\nI mean, yes, it was good, if you want to be a part of a millenium-years old microorganism.*" +
				"\nThat's definitely a way to survive.* It's a pity that there were not enough not-you lifeforms" +
				"\n to feed it***"},
            {"D14", "Oh wow. I thought it was so kind of you to set your kind free. " +
				"**\nUntil you feed them to an ancient alien bacteria-like form. Well done. You are trickier than I thought***"},
            {"B15", "Ah-hah, you've taught our drones something new. " +
				"**\nEvolution is definitely the way to make everything better. Good move***"},
            {"C15", "Are you mad? What do you want to scan? " +
				"**\nWhat do you want to put in MY scanner?! Nah-ah, you won't scan just everything you want***"},
            {"B16", "Synthesizing food would definitely help you live longer. " +
				"**\nYou've managed to make your life a little bit less miserable, congratulations***"},
            {"C16", "Ooh, great scientist tried to synthesize himself a breakfast? " +
				"**\nToo bad you're better at burning oxygen than cooking***"},
            {"D16", "Just great. You managed to make an explosion cooking yourself a sandwich and burned" +
				" out all the oxygen on the ship." +
				"**\n You're officially my favorite human now. Post mortem***"},
		    {"B17", "They've diagnosed some problems and started fixing it immediately. " +
				"**\nSee, see? Aren't they better than your kind?***"},
            {"C17", "Great idea. What, do you think that these are dwarf-powered? " +
				"**\nThere is not enough electricity***"},
            {"B18", "Finally. Something that real astronaut would begin with in a first palce. " +
				"**\nCongratulations, you're not as desperate as I thought***"},
            {"C18", "No, that won't happen. Solar panels' runner is connected with main engine through..." +
				"**\n It's complicated, don't think about it***"},
            {"B19", "You are not the best diagnostician, but it seems you've found a problem. " +
				"**\nAnd even fixed it. If I were you I'd call it a miracle. Glad I'm not***"},
            {"C19", "Seems like your kind can be usefull eventually. " +
				"**\nThat mechanic found the problem you wouldn't even think about. He is smarter than you. I should've chosen him***"},
            {"B21", "Water. Used to cool my nuclear reactor. " +
				"**\nNow you breathe it. Just think about it. You. Oxygen. Radiation***"},
		};
	}
	
	void Update()
	{
		// Voice loading and the introduction wait until the fader reports Idle. The flag limits
		// them to one pass, which also keeps _voice.Add from throwing on repeated keys.
		if (!_introductionShown && _fader.State == FaderState.Idle)
		{
			foreach (var phrase in _phrases.Keys)
				_voice.Add(phrase, Resources.Load<AudioClip>(phrase));

			// ShowDelayedEnding clears IsFirstRun, so after an ending the reloaded scene skips the
			// introduction.
			if (GGameStats.IsFirstRun) 
			{
				Say("Introduction");
			}
			
			_introductionShown = true;
		}
		
		// Key N runs the action at index N-1, and the count checks skip keys beyond the list.
		// After a successful action DeActivateTerminal nulls the list, so later keys in the same
		// frame do nothing.
		if (Input.GetKeyDown(KeyCode.Alpha1) && _activeCommands != null && _activeCommands.Count > 0)
		{
			Debug.Log("First action decicion");
			RunCmd(_activeCommands[0]);
		}

		if (Input.GetKeyDown(KeyCode.Alpha2) && _activeCommands != null && _activeCommands.Count > 1)
		{
			Debug.Log("Second action decicion");
			RunCmd(_activeCommands[1]);
		}

		if (Input.GetKeyDown(KeyCode.Alpha3) && _activeCommands != null && _activeCommands.Count > 2)
		{
			Debug.Log("Third action decicion");
			RunCmd(_activeCommands[2]);
		}

		if (Input.GetKeyDown(KeyCode.Alpha4) && _activeCommands != null && _activeCommands.Count > 3)
		{
			Debug.Log("Fourth action decicion");
			RunCmd(_activeCommands[3]);
		}

		if (_timeToEnding > 0f)
		{
            // FadeOut is requested on every frame of the countdown.
            _timeToEnding -= Time.deltaTime;
			
			_fader.FadeOut();
			
			// In the last two seconds the text goes from clear to white. At 2 s left the ratio is
			// 1 (clear), at 1 s it is half-way, and it nears white as the time runs out.
			if (_timeToEnding < 2f)
			{
				_gameEnded = true;
				_gameOverText.color = Color.Lerp(Color.white, Color.clear, _timeToEnding / 2f);
			}
		}

		if (_gameEnded)
		{
            // Only a released Space counts, and only after _gameEnded, which stays set after the
            // countdown stops.
            if (Input.GetKeyUp(KeyCode.Space))
			{
				_fader.FadeToScene("generationship");
			}
		}
	}

	// execute select command
	private void RunCmd(string cmd)
	{
		// A true result uses up the action: it leaves the shared list, the progress bar runs for
		// three seconds, and the terminal closes (its name argument is not used). A false result
		// keeps the choices on screen for another pick. The icons refresh either way.
		if (Select(cmd))
		{
			_activeCommands.Remove(cmd);
			_progressBar.Play(cmd, 3f);

			// deactivate terminal
			DeActivateTerminal("hz");
		}

		UpdateIcons();
	}
	
	/// <summary>
	/// Assigns the phrase's clip to the audio source when one was loaded, then hands the text, the
	/// source and the delay to Subtitles.Show.
	/// </summary>
	public void Say(string phraseName, float delay = 0.0f)
	{
		Debug.Log(string.Format("Trying to say: {0}", phraseName));
		
		if (_voice.ContainsKey(phraseName)) 
		{
            Debug.Log(string.Format("Playing audio: {0}", phraseName));
			_audioSource.clip = _voice[phraseName];
        }
		
		var subtitles = SubtitlesObject.GetComponent<Subtitles>();
		// The dictionary indexer throws KeyNotFoundException for a name not in _phrases.
		subtitles.Show(_phrases[phraseName], _audioSource, delay);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a name not in _actions. For "Cage Terminal" the text becomes
    /// "Cage Terminal:", then "1: Let herbivores out" and "2: Let carnivores out", numbered from
    /// one so each line matches its key.
    /// </summary>
    public void ActivateTerminal(string name)
	{
		_activeCommands = _actions[name];

        int i = 1;
		_choicesText.text = string.Format("{0}:\n", name);
        foreach (string act in _activeCommands)
        {
			_choicesText.text += string.Format("{0}: {1}\n", i, act);
			++i;
       	}
	}

    public void DeActivateTerminal(string name)
    {
		// The name is not used; any call clears the current terminal.
		_activeCommands = null;
		_choicesText.text = string.Empty;
    }
	
	/// <summary>
	/// Returns true when the action is used up and false when it stays available; an unknown
	/// command also returns false. Through RunCmd each action can succeed only once per scene,
	/// because it is removed from its terminal's list.
	/// </summary>
	public bool Select(string command)
	{
        switch (command)
        {
        case "Fly away":
            FlyAway ();
            return true;
        case "Synthesize Mushrooms":
            // Filth never drops below zero in this class, so the last branch means filth is
            // present but electricity is not. That branch breaks to the final return false.
            if (Filth > 0 && Electricity > 0) 
			{
                Oxygen += 2;
                Supply += 1;
                Filth += 1;
                Say("B4");
                ShowObjectsWithTag("Mushrooms");
                return true;
            } 
			else if (Filth == 0) 
			{
                Say("C4");
				return false;
            } 
			else 
			{
                Say("D4");
            }
            break;
        case "Grow More Plants":
            Oxygen += 1;
            Say("B3");
            ShowObjectsWithTag("Plants");
            PlantsExist = true;
            return true;
        case "Utilize plants":
            // Example: with Oxygen 0 and plants present, Oxygen becomes -1 and the D5 ending
            // starts; the action still returns true.
            if (PlantsExist) 
			{
                Oxygen -= 1;
                Filth += 1;
                PlantsExist = false;
                HideObjectsWithTag("Plants");
                if (Oxygen < 0)
				{
                    ShowDelayedEnding("D5", 5);
                }
				else 
				{
                    Say("B5");
                }
            } 
			else 
			{
                Say("C5");
                return false;
            }
            return true;
        case "Let herbivores out":
            // Supply rises in both branches, but Oxygen and Food change only when plants exist.
            // The oxygen check runs after either branch.
            Supply += 1;
            if (PlantsExist) 
			{
                Oxygen -= 1;
                Say("B6");
                Food += 1;
                ShowObjectsWithTag("Herbivores");
                ShowObjectsWithTag("Herbivores2");
            } 
			else 
			{
                Say("D6");
            }
            if (Oxygen < 0) 
			{
                ShowDelayedEnding("C6", 5);
            }
            return true;
        case "Let carnivores out":
            Oxygen -= 1;
            Food += 1;
            Supply -= 1;
            // Oxygen is checked before Supply, so when both are negative the D7 ending plays. The
            // carnivores appear only if neither is negative.
            if (Oxygen < 0) 
			{
                ShowDelayedEnding("D7", 5);
            } 
			else if (Supply < 0) 
			{
                ShowDelayedEnding("C7", 5);
            } 
			else 
			{
                Say("B7");
                ShowObjectsWithTag("Carnivores");
                HideObjectsWithTag("Herbivores2");
            }
            return true;
        case "Turn off the life-support system":
            // With Crew at 2 nothing changes, but the action is still used up. Otherwise the crew
            // drops to 0, which makes a later "Wake people" fail with E9.
            if (Crew != 2) 
			{
                Crew = 0;
                Oxygen = 2;
                Say("B8");
            }
            return true;
        case "Wake people":
            // Example: Oxygen 1 and Supply 0 become Oxygen 0 and Supply -1, which starts the D9
            // ending; Oxygen is checked first.
            if (Crew > 0) 
			{
                Oxygen -= 1;
                Supply -= 1;
                Food += 1;
                Crew += 1;
                ShowObjectsWithTag("People");
                if (Oxygen < 0) 
				{
                    ShowDelayedEnding("C9", 5);
                } 
				else if (Supply < 0)
                {
                    ShowDelayedEnding("D9", 5);
                }
				else 
				{
                    Say("B9");
                }
            } 
			else 
			{
                Say("E9");
                return false;
            }
            return true;
        case "Collect O2":
            if (Electricity > 0) 
			{
                Oxygen += 1;
                Say("B10");
                return true;
            } 
			else 
			{
                Say("C10");
                return false;
            }
        case "Look for survivors":
            if (Electricity > 0) 
			{
                Say("B11");
                return true;
            } 
			else 
			{
                Say("C11");
                return false;
            }
        case "Spray the medicine":
            if (Filth > 0) 
			{
                Say("B12");
                Filth = 0;
            } 
			else 
			{
                Say("C12");
            }
            return true;
        case "Give the anti-radiation medicine":
            if (Radiation > 0) 
			{
                Radiation = 0;
                Say("B13");
            } 
			else 
			{
                Say("C13");
            }
            return true;
        case "Free the protomolecule":
            // Example: Food 2 with Crew 2 leaves Food 0 and removes the crew (D14). Food 2 with
            // Crew 1 gives B14. Food 1 drops to -1 and starts the C14 ending.
            Food -= 2;
            Biomass = true;
            Electricity += 1;
            ShowObjectsWithTag("Biomass");
            HideObjectsWithTag("Carnivores");
            HideObjectsWithTag("Herbivores");
            HideObjectsWithTag("Herbivores2");
            if (Food == 0 && Crew > 1) 
            {
                Crew = 0;
                HideObjectsWithTag("People");
                Say("D14");
            }
            else 
            {
                if (Food < 0)
                {
                    ShowDelayedEnding("C14", 5);
                }
                else
                {
                    Say("B14");
                }
            }
            return true;
        case "Scan biomass":
            if (Biomass) 
			{
                // Sets the flag that lets drone diagnostics remove the biomass later; the phrase
                // starts after three seconds.
                Biomass_trigger = true;
                Say("B15", 3);
                return true;
            } 
			else 
			{
                Say("C15");
                return false;
            }
        case "Synthesize food":
            // Below two electricity the attempt burns one oxygen and is still used up. Electricity
            // rises only when the protomolecule is freed and when the solar panels open, so both
            // are needed to reach two.
            if (Electricity < 2) 
			{
                Oxygen--;
                if (Oxygen < 0) 
				{
                    ShowDelayedEnding("D16", 5);
                } 
				else 
				{
                    Say("C16");
                }
            } 
			else 
			{
                Supply += 2;
                Say("B16");
            }
            return true;
        case "Start drone diagnostics":
            if (Electricity >= 1) 
			{
                Repair = true;
                Say("B17");
                // Drones remove the biomass only after it has been scanned.
                if (Biomass_trigger) 
				{
                    Biomass = false;
                    HideObjectsWithTag("Biomass");
                }
                ShowObjectsWithTag("Drones");
                return true;
            } 
			else 
			{
                Say("C17");
                return false;
            }
        case "Open Solar Panels":
            // Engine must be exactly 2. Because engine diagnostics succeed only once per scene,
            // this needs Crew above 1 at that time (+2); a lone engineer reaches only 1.
            if (Engine == 2) 
			{
                ++Radiation;
                ++Electricity;
                Say("B18");
                return true;
            } 
			else 
			{
                Say("C18");
                return false;
            }
        case "Run engine diagnostics":
            if (Crew > 1) 
			{
                Engine += 2;
                Say("C19");
            } 
			else 
			{
                Engine += 1;
                Say("B19");
            }
            return true;
        case "Distill nuclear water":
            ++Oxygen;
            ++Radiation;
            Say("B21");
            return true;
        }

		return false;
	}
	
	// display status
	private void DisplayInfo()
	{
		Debug.Log("Electricity: " + Electricity);
		Debug.Log("Oxygen: " + Oxygen);
		Debug.Log("Filth: " + Filth);
		Debug.Log("Supply: " + Supply);
		Debug.Log("Radiation: " + Radiation);
		Debug.Log("Food: " + Food);
		Debug.Log("Crew: " + Crew);
		Debug.Log("Engine: " + Engine);
		Debug.Log("Biomass: " + Biomass);
		Debug.Log("Biomass_trigger: " + Biomass_trigger);
		Debug.Log("repair: " + Repair);
	}

	/// <summary>
	/// Throws KeyNotFoundException for a tag that was never hidden; InitDefaults hides every tag
	/// that Select shows.
	/// </summary>
	public void ShowObjectsWithTag(string tag)
	{
		foreach (var obj in _hidden[tag]) 
			obj.SetActive(true);
	}

	public void HideObjectsWithTag(string tag)
	{
		// Only active objects are found, and the array is stored only the first time a tag is
		// hidden, so later calls do not replace it.
		var objs = GameObject.FindGameObjectsWithTag(tag);
		foreach (var obj in objs)
            obj.SetActive(false);

		if (_hidden.ContainsKey(tag) == false)
            _hidden.Add(tag, objs);
	}
	
	private void FlyAway()
	{
		// Static fields outlive the scene load, so the stats stay available after the switch to
		// "gameover".
		GGameStats.Filth = Filth;
		GGameStats.Oxygen = Oxygen;
		GGameStats.Supply = Supply;
		GGameStats.Electricity = Electricity;
		GGameStats.Radiation = Radiation;
		GGameStats.Food = Food;
		GGameStats.Crew = Crew;
		GGameStats.Engine = Engine;
		GGameStats.Biomass = Biomass;
		GGameStats.Biomass_trigger = Biomass_trigger;
		GGameStats.Repair = Repair;
		GGameStats.PlantsExist = PlantsExist;

		_fader.FadeToScene("gameover");
	}
	
	/// <summary>
	/// The phrase starts 1.5 s before the countdown of that many seconds ends; with 5 it is delayed
	/// 3.5 s. Turning off the player object stops further movement.
	/// </summary>
	public void ShowDelayedEnding(string phrase, int seconds)
	{
		// GameObject.Find sees only active objects, so this relies on the player still being
		// active when an ending starts.
		GameObject.Find("Player").SetActive(false);
        _gameOverText.enabled = true;
        
        Say(phrase, seconds - 1.5f);
		// A positive value starts the countdown that Update turns into the fade-out and the
		// game-over text.
		_timeToEnding = seconds;
		GGameStats.IsFirstRun = false;
	}
}
