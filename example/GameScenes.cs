// The scenes that the scripts name, built out of the real scripts, as the Unity editor would hold them.
// Values are picked so that each part of play can be seen within seconds; art and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class GameScenes
{
    public static void Register()
    {
        Host.Register(Scenes.MENU, MainMenu);
        Host.Register(Scenes.STORY, Story);
        Host.Register(Scenes.LEVEL, Level);
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static Button Button(string name, float x, float y, GameObject parent) => Make(name, x, y, parent).AddComponent<Button>();

    // A button and the script that listens to it.
    static T Ui<T>(string name, float y) where T : Component, new()
    {
        var o = Make(name, 0, y);
        o.AddComponent<Button>();
        return o.AddComponent<T>();
    }

    static Text Label(GameObject parent) => Make(parent.name + " text", 0, 0, parent).AddComponent<Text>();

    static Rigidbody2D Body(GameObject o, float width, float height, float gravity = 0)
    {
        if (width > 0)
        {
            o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        var body = o.AddComponent<Rigidbody2D>();
        body.gravityScale = gravity;
        return body;
    }

    // A prefab with a body, kept out of play under an inactive holder.
    static GameObject Prefab(GameObject prefabs, string name, string tag, float size, float gravity = 0)
    {
        var o = Make(name, 0, 0, prefabs, tag);
        Body(o, size, size, gravity);
        return o;
    }

    static GameObject Timed(GameObject o, float time)
    {
        o.AddComponent<DestroyTimer>().time = time;
        return o;
    }

    static void MainMenu()
    {
        Make("CheckSound").AddComponent<CheckSound>();
        Ui<PlayAgain>("Play", 3).shouldPlayStory = true;
        var boost = Ui<StartWithScoreBoost>("ScoreBoost", 2);
        boost.gameObject.AddComponent<Animator>();
        boost.rewardText = Label(boost.gameObject);
        var sound = Ui<SoundOnOFF>("Sound", 1);
        sound.buttonText = Label(sound.gameObject);
        var credit = Ui<Credit>("Credit", 0);
        credit.view = Hidden(Make("CreditView"));
        credit.close = Button("Close", 0, -1, credit.view);
        var quit = Ui<Quit>("Quit", -1);
        quit.yesNo = Hidden(Make("QuitPanel"));
        quit.yes = Button("Yes", -1, 0, quit.yesNo);
        quit.no = Button("No", 1, 0, quit.yesNo);
        Ui<CheckLeaderBoard>("Leaderboard", -2).gameObject.AddComponent<Animator>();
        Make("BannerAd", 0, -4).AddComponent<BannerAd>();
        var music = Make("music");
        music.AddComponent<AudioSource>();
        music.AddComponent<LoopingMusicChoose>().audios = new[] { new AudioClip { name = "menu1" }, new AudioClip { name = "menu2" }, new AudioClip { name = "menu3" } };
    }

    static void Story()
    {
        Make("CheckSound").AddComponent<CheckSound>();
        var gotoLevel = Make("GotoMenu").AddComponent<GotoMenu>();
        gotoLevel.time = 4;
        gotoLevel.name = Scenes.LEVEL;
        var missile = Make("storyMissile", 0, 0, Hidden(Make("prefabs")));
        Body(missile, 1, 2, 1);
        Make("Blast").AddComponent<BlastScript>().missile = missile;
    }

    static void Level()
    {
        Make("CheckSound").AddComponent<CheckSound>();
        Make("MainCamera", 0, 0, null, "MainCamera").AddComponent<Camera>().orthographicSize = 10;
        Make("floor", 0, -9.5f, null, "base").AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        Make("ceiling", 0, 9.5f, null, "base").AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        var destroyer = Make("Destroyer", -16, 0, null, "destroyer");
        destroyer.AddComponent<BoxCollider2D>().size = new Vector2(1, 24);
        destroyer.AddComponent<Destroyer>();

        var prefabs = Hidden(Make("prefabs"));
        var explosion = Timed(Make("explosion", 0, 0, prefabs), 1);
        var stars = Timed(Make("stars", 0, 0, prefabs), 1);
        stars.AddComponent<Rotate>().speed = 10;
        var tap = Timed(Make("tap", 0, 0, prefabs), 0.5f);
        var missiles = new[] { Prefab(prefabs, "missile", "characterMissile", 0.5f), Prefab(prefabs, "bigMissile", "characterMissile", 0.8f) };
        foreach (var missile in missiles)
        {
            Timed(missile, 2).AddComponent<Bomb>().explosion = explosion;
        }
        var enemy = Prefab(prefabs, "enemy", "enemy", 1);
        enemy.AddComponent<ConstantSpeed>().speed = 8;
        var jumper = Prefab(prefabs, "blackMouth", "enemy", 1, 1).AddComponent<BlackMouthEnemy>();
        jumper.speed = -6;
        jumper.force = 250;
        jumper.min = 1;
        jumper.max = 2;
        jumper.explosion = explosion;
        var shooter = Prefab(prefabs, "shooter", "enemy", 1);
        shooter.AddComponent<ConstantSpeed>().speed = 3;
        var shoot = shooter.AddComponent<EnemyShoot>();
        shoot.missile = Prefab(prefabs, "enemyBomb", "enemy", 0.5f);
        shoot.missile.AddComponent<EnemyBomb>().explosion = explosion;
        shoot.shootPosition = Make("shootPosition", -1, 0, shooter).transform;
        shoot.shootPosition.rotation = Quaternion.Euler(0, 0, 180);
        shoot.shootGas = Make("gas", -1, 0, shooter);
        var gift = Prefab(prefabs, "giftBox", "gift", 1);
        gift.AddComponent<ConstantSpeed>().speed = 4;
        gift.AddComponent<GiftBox>().starExplosion = stars;
        var enemies = new[] { enemy, jumper.gameObject, shooter };
        var newGenerator = Make("newGenerator", 0, 0, prefabs).AddComponent<Generator>();
        newGenerator.enemies = enemies;
        newGenerator.generatorpos = [];

        var generator = Make("Generator", 16, -7.8f).AddComponent<Generator>();
        generator.enemies = enemies;
        generator.generatorpos = new[] { Make("generatorPos1", 16, 3.5f).transform, Make("generatorPos2", 16, 7).transform };
        generator.canGenearteNewGenrator = true;
        generator.generatorGameobject = newGenerator.gameObject;
        generator.giftBox = gift;

        var hitScore = Make("HIT SCORE", 0, 8).AddComponent<Text>();
        var bestScore = Hidden(Make("BestScore", 0, 4));
        var blast = Hidden(Make("BlastCharacter"));
        var gotoMenu = blast.AddComponent<GotoMenu>();
        gotoMenu.time = 3;
        gotoMenu.name = Scenes.MENU;
        blast.AddComponent<BlastCharacter>().rigidbody2Ds = new[] { Body(Make("head", 0, 1, blast), 0, 0, 1), Body(Make("skateBoard", 0, -1, blast), 0, 0, 1) };
        var sliderObject = Hidden(Make("GiftSlider", 0, 7));
        sliderObject.AddComponent<Slider>().value = 15;
        var giftSlider = sliderObject.AddComponent<GiftSlider>();
        giftSlider.enabled = false;

        // The character: the board carries the body, the body carries the gun.
        var board = Make("board", -10, -8.75f);
        var jumpAudio = board.AddComponent<AudioSource>();
        jumpAudio.clip = new AudioClip { name = "jump" };
        Body(board, 2, 0.5f, 1);
        var body = Make("body", 0, 1.25f, board, "body");
        body.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        var life = body.AddComponent<CharacterLife>();
        life.hitScoreText = hitScore;
        life.blastCharacter = blast;
        life.destoryCharacter = board;
        life.highestScoreView = bestScore;
        var skateBoard = board.AddComponent<SkateBoard>();
        skateBoard.upForce = 8;
        skateBoard.jumpAudio = jumpAudio;
        skateBoard.tapPosition = tap;
        skateBoard.characterLife = life;
        // The gun recoils until it rests against the body.
        var gun = Make("gun", 1.25f, -0.5f, body, "gun");
        var shooting = gun.AddComponent<CharacterShoot>();
        shooting.gun1 = Body(gun, 0.5f, 0.5f);
        shooting.shootPos1 = Make("shootPos", 1, -0.25f, gun).transform;
        shooting.shootGas = Make("shootGas", 1, 0, gun).AddComponent<ParticleSystem>();
        shooting.missile = missiles;
        shooting.tapPosition = tap;
        shooting.giftSlider = giftSlider;

        var pause = Ui<Pause>("Pause", 9);
        pause.menu = Hidden(Make("PauseMenu"));
        pause.closeMenu = Button("Resume", 0, 1, pause.menu);
        Button("PlayAgain", 0, -1, pause.menu).gameObject.AddComponent<PlayAgain>();
        var home = Ui<GotoHome>("Home", 8);
        home.gotoHomeView = Hidden(Make("HomeView"));
        home.close = Button("No", 1, 0, home.gotoHomeView);
        home.yes = Button("Yes", -1, 0, home.gotoHomeView);
    }
}
