/*
 * Builds the three level scenes in code by creating objects and attaching the game's components
 * with their tuned numbers, one public method per scene. Each level starts from Common, which
 * makes the camera, music, sounds object, HUD, player ship and HUD panels in a fixed order. It
 * then adds its own canvas script, enemy manager with formations and pools, and powerup spawner.
 * Most private helpers are passed to Pool as callbacks taking a GameObject, each setting up one
 * kind of pooled object. Level carries the shared objects between them.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The level scenes "musculus", "cor" and "opticus", as their scene files would hold them.
/// </summary>
public static class Levels
{
    /// <summary>
    /// The galaga level: formations fall from above, food and water drop through the view.
    /// </summary>
    public static void Musculus()
    {
        // Camera at z -25 and asteroid false, so the ship gets a ShipController rather than the
        // Rigidbody and AsteroidShipController that Cor gives it.
        Level level = Common(-25, false);
        // The canvas script can only go on the HUD after Common has built it, and its
        // OnClickFactoID is what the factoid's play button calls.
        MusculusCanvas canvas = level.hud.AddComponent<MusculusCanvas>();
        Factoid(level.hud, canvas.OnClickFactoID);
        GameObject begin = Hidden(Make("begin", level.hud));
        BeginUI beginUI = begin.AddComponent<BeginUI>();
        foreach (string label in new[] { "title", "description", "food/Text", "oxigen/Text", "enenmy - ship/Text", "bomb/Text" }) Label(label, begin);
        Labelled("play_bot", begin, beginUI.OnClickBegin);

        GameObject enemiesObject = Make("enemies");
        EnemiesManager enemies = enemiesObject.AddComponent<EnemiesManager>();
        enemies.levelType = EnemiesManager.LEVEL_TYPE.galaga;
        enemies.MinMaxHordeWait = new Vector2(4, 7);
        // Both formations start at (0, 20, 0) with no turn. Each tuple is a member's kind and its
        // x, y offset inside the formation, so the line puts ships at x -6, 0 and 6 and a bomb at
        // (-12, 2).
        enemies.formations = new[]
        {
            Formation("formations/line", enemiesObject, new Vector3(0, 20, 0), 0, ("ship", -6, 0), ("ship", 0, 0), ("ship", 6, 0), ("bomb", -12, 2)),
            Formation("formations/wedge", enemiesObject, new Vector3(0, 20, 0), 0, ("ship", 0, 0), ("ship", -4, 3), ("ship", 4, 3), ("bomb", 12, 2)),
        };
        // Eight ships are set up by EnemyShip with galaga true, so each ship's own object carries
        // the renderer and fires Bullet objects on the enemyBullet layer; the bombs pool holds
        // four.
        enemies.enemies = Pool("ships", enemiesObject, 8, ship => EnemyShip(ship, level, true));
        enemies.bombs = Pool("bombs", enemiesObject, 4, bomb => Bomb(bomb, level));
        // Powerups builds a foods pool and a waters pool of six each, twelve items in all; this
        // lambda runs on each item after its sphere is set and gives it a Powerup of speed 2.
        PowerupManager powerups = Powerups(new Vector3(0, 16, 0), 6, item => item.AddComponent<Powerup>().speed = 2);
        powerups.minMaxLaunch = new Vector2(2, 4);

        GameObject walls = Make("boundaries");
        // The side walls stand at x -40 and 40, 2 wide and 100 tall, and the bottom one lies
        // across y -30, 100 wide; each is a BoxCollider with ExternalBoundaries.
        Wall(walls, "left", new Vector3(-40, 0, 0), new Vector3(2, 100, 20));
        Wall(walls, "right", new Vector3(40, 0, 0), new Vector3(2, 100, 20));
        Wall(walls, "bottom", new Vector3(0, -30, 0), new Vector3(100, 2, 20));
        // The floor sits at z 5, farther from the camera at z -25 than the play plane at z 0, with
        // speed 2 and posFinal -20 for Floor to use.
        Floor floor = Make("floor", null, new Vector3(0, 0, 5)).AddComponent<Floor>();
        floor.speed = 2;
        floor.posFinal = -20;
    }

    /// <summary>
    /// The asteroid level: the camera follows a drifting ship, asteroids fall, bombs home on the Core.
    /// </summary>
    public static void Cor()
    {
        // asteroid true: the ship gets a Rigidbody and AsteroidShipController, and the camera sits
        // further back at z -40.
        Level level = Common(-40, true);
        GameCanvas canvas = level.hud.AddComponent<GameCanvas>();
        Factoid(level.hud, canvas.OnClickContinue);
        Make("Core", null, Vector3.zero);

        CameraFollow follow = level.camera.AddComponent<CameraFollow>();
        follow.ship = level.ship.transform;
        follow.horizontalBounds = new Vector2(20, -20);
        follow.verticalBounds = new Vector2(-20, 20);
        CameraAnimation cameraAnimation = level.camera.AddComponent<CameraAnimation>();
        cameraAnimation.ship = level.ship;
        // The HUD label reading COR is made through Hidden and handed to CameraAnimation along
        // with the ship.
        cameraAnimation.name = Hidden(Label("name", level.hud, "COR").gameObject);
        Animator cameraAnimator = level.camera.AddComponent<Animator>();
        // Two states of one second each, intro then show, carrying the messages ActivateName and
        // OnCameraAnimationFinish; the fourth argument on intro names show, the state added next.
        cameraAnimator.AddState("intro", 1, "ActivateName", "show");
        cameraAnimator.AddState("show", 1, "OnCameraAnimationFinish");
        // The ship is switched off only after everything that needs it has been wired: Hud in
        // Common and the camera scripts above all take it or its components first.
        level.ship.SetActive(false);

        GameObject enemiesObject = Make("enemies");
        EnemiesManager enemies = enemiesObject.AddComponent<EnemiesManager>();
        enemies.levelType = EnemiesManager.LEVEL_TYPE.asteroid;
        enemies.MinMaxHordeWait = new Vector2(5, 8);
        enemies.minMaxAsteroidWait = new Vector2(2, 4);
        // A mirrored pair: left enters at (-30, 25) turned 30 degrees and right at (30, 25) turned
        // -30, with member x offsets negated. A member at local (4, 0) sits about (3.46, 2) from
        // the left formation's origin, since 4·cos30 ≈ 3.46 and 4·sin30 = 2.
        enemies.formations = new[]
        {
            Formation("formations/left", enemiesObject, new Vector3(-30, 25, 0), 30, ("ship", 0, 0), ("ship", 4, 0), ("bomb", 2, 3)),
            Formation("formations/right", enemiesObject, new Vector3(30, 25, 0), -30, ("ship", 0, 0), ("ship", -4, 0), ("bomb", -2, 3)),
        };
        // galaga false: each ship's renderer goes on a child named Renderer, and it fires
        // EnemyBullet on cor_enemyBullet with speed 10 and energy 5.
        enemies.enemies = Pool("ships", enemiesObject, 6, ship => EnemyShip(ship, level, false));
        enemies.bombs = Pool("bombs", enemiesObject, 4, bomb => Bomb(bomb, level));
        // Only the asteroid level fills an asteroids pool: six rocks, each set up by Rock.
        enemies.asteroids = Pool("asteroids", enemiesObject, 6, rock => Rock(rock, level));
        // Two foods and two waters, launched from (-20, 0, 0) with Powerup speed 1, half that of
        // Musculus.
        PowerupManager powerups = Powerups(new Vector3(-20, 0, 0), 2, item => item.AddComponent<Powerup>().speed = 1);
        powerups.minMaxLaunch = new Vector2(4, 7);
    }

    /// <summary>
    /// The eye: hordes of ships and bombs come round the electric retina, pickups orbit it.
    /// </summary>
    public static void Opticus()
    {
        // Camera at z -70, the furthest of the three levels; asteroid false gives the
        // ShipController path.
        Level level = Common(-70, false);
        GameCanvas canvas = level.hud.AddComponent<GameCanvas>();
        Factoid(level.hud, canvas.OnClickContinue);
        // Replaces the (0, -8, 0) that Ship gave, putting the player 30 below the eye at the
        // origin.
        level.ship.transform.position = new Vector3(0, -30, 0);
        ShipElectricity electricity = level.ship.AddComponent<ShipElectricity>();
        electricity.damage = 5;
        electricity.electricSound = level.Sound("electric");
        Hidden(Make("electricity", level.ship));
        // The ship's particle collisions are typed SHIP and get a pool of three hit effects,
        // created with no parent passed.
        ParticleCollisionManager particles = level.ship.AddComponent<ParticleCollisionManager>();
        particles.type = ParticleCollisionManager.COLLISION_TYPE.SHIP;
        particles.explotion = Pool("hits", null, 3, hit => Effect(hit));

        GameObject eye = Make("eye");
        Sphere(Make("retina", eye), "electric", 5);
        // Opticus has its own enemy manager: waits of 3 to 5, hordes of 2 to 4 and bombPercent
        // 0.4. Both of its pools are parented to eye rather than to the manager's object.
        OpticusEnemiesMAnager enemies = Make("enemies").AddComponent<OpticusEnemiesMAnager>();
        enemies.minMaxWait = new Vector2(3, 5);
        enemies.minMaxHorde = new Vector2(2, 4);
        enemies.bombPercent = 0.4f;
        enemies.shipsPool = Pool("ships", eye, 6, ship => OpticusEnemy(ship, level));
        enemies.bombsPool = Pool("bombs", eye, 4, bomb => OpticusBomb(bomb));
        // Three foods and three waters spawn from the origin. Each gets an OculusPowerUp of speed
        // 2, a hidden avatar child and a hidden introFX effect.
        PowerupManager powerups = Powerups(Vector3.zero, 3, item =>
        {
            OculusPowerUp orbit = item.AddComponent<OculusPowerUp>();
            orbit.speed = 2;
            orbit.avatar = Hidden(Make("avatar", item));
            Hidden(Effect(Make("introFX", item), 0.8f));
        });
        powerups.minMaxLaunch = new Vector2(3, 6);
    }

    /// <summary>
    /// What every level holds: camera, ship, HUD with its panels, sounds and music.
    /// </summary>
    class Level
    {
        /// <summary>
        /// Common fills these in order: camera, sounds, hud, then ship. The level methods read all
        /// four afterwards.
        /// </summary>
        public GameObject camera, ship, hud, sounds;

        /// <summary>
        /// Every level sound is made under the sounds object with the same 0.8, so sounds must be
        /// set before the first call; Common sets it before Ship and Hud ask for any.
        /// </summary>
        public AudioSource Sound(string name) => Kit.Sound(name, sounds, 0.8f);
    }

    /// <summary>
    /// The order matters: sounds must exist before Ship and Hud call level.Sound, the HUD's
    /// UIFadeInOut before Ship takes it, and the ship before Hud reads its DamageManager. For
    /// example, cameraZ -25 places the camera at (0, 0, -25).
    /// </summary>
    static Level Common(float cameraZ, bool asteroid)
    {
        Level level = new Level();
        level.camera = Make("Main Camera", null, new Vector3(0, 0, cameraZ));
        level.camera.tag = "MainCamera";
        level.camera.AddComponent<Camera>();
        GameObject music = Make("music");
        music.tag = "main_music";
        AudioSource musicSource = music.AddComponent<AudioSource>();
        musicSource.volume = 0.6f;
        // Music starts while the scene is built, and the sounds object's SoundsManager is given
        // this same AudioSource.
        musicSource.Play();
        level.sounds = Make("sounds");
        level.sounds.AddComponent<SoundsManager>().music = musicSource;
        level.hud = Make("HUD", null, true);
        UIFadeInOut fader = level.hud.AddComponent<UIFadeInOut>();
        level.ship = Ship(level, fader, asteroid);
        Hud(level);
        return level;
    }

    /// <summary>
    /// The player ship starts at (0, -8, 0). It gets the shared parts first, then exactly one
    /// controller chosen by asteroid, and both controllers are fed the same two propulsor particle
    /// systems.
    /// </summary>
    static GameObject Ship(Level level, UIFadeInOut fader, bool asteroid)
    {
        GameObject ship = Make("ship", null, new Vector3(0, -8, 0));
        Sphere(ship, "Default", 1.5f);
        Animator(ship, ("intro", 2, "OnBeginAnimationComplete"));
        Renderer(Make("ship_02", ship), 2);
        Make("ship_02", ship).AddComponent<Animator>();
        Make("message", ship).AddComponent<TextMesh>();
        Hidden(Make("pointsEffect", ship));
        Hidden(Make("ATP", ship));
        DamageManager damage = ship.AddComponent<DamageManager>();
        // DamageManager gets a hidden explosion under the ship and a collect effect made with no
        // parent, plus the item and healed sounds.
        damage.explotion = Hidden(Effect(Make("explotion", ship), 1, false));
        damage.collectEffect = Hidden(Effect(Make("collect", null)));
        damage.soundGetItem = level.Sound("item");
        damage.soundGetHealed = level.Sound("healed");
        ShootManager shoot = ship.AddComponent<ShootManager>();
        // The side values -1 and 1 put the weapons at local (-1, 1, 0) and (1, 1, 0), one either
        // side of the ship.
        shoot.weapon1 = Weapon("weapon1", ship, -1);
        shoot.weapon2 = Weapon("weapon2", ship, 1);
        shoot.shoot = level.Sound("shoot");
        ship.AddComponent<ShipAnimationIntroController>().fader = fader;
        ParticleSystem propulsor1 = Make("propulsor1", ship).AddComponent<ParticleSystem>();
        ParticleSystem propulsor2 = Make("propulsor2", ship).AddComponent<ParticleSystem>();
        // Both propulsor systems loop; which script drives them depends on the asteroid branch
        // below.
        propulsor1.loop = propulsor2.loop = true;
        if (asteroid)
        {
            // Only the asteroid ship gets a Rigidbody; the galaga-style ShipController is given a
            // turbine sound instead.
            ship.AddComponent<Rigidbody>();
            AsteroidShipController controller = ship.AddComponent<AsteroidShipController>();
            controller.speed = 10;
            controller.propulsor1 = propulsor1;
            controller.propulsor2 = propulsor2;
        }
        else
        {
            ShipController controller = ship.AddComponent<ShipController>();
            controller.speed = 10;
            controller.soundTurbine = level.Sound("turbine");
            controller.systems = new[] { propulsor1, propulsor2 };
        }
        return ship;
    }

    /// <summary>
    /// side is the weapon's local x. Bullets and effects are pooled per weapon, ten bullets and
    /// three effects each, so the player ship has twenty bullets in all.
    /// </summary>
    static WeaponManager Weapon(string name, GameObject ship, float side)
    {
        GameObject weapon = Make(name, ship, new Vector3(side, 1, 0));
        Make("flame", weapon, new Vector3(0, 0.5f, 0));
        WeaponManager manager = weapon.AddComponent<WeaponManager>();
        manager.bullets = Pool("bullets", weapon, 10, bullet => Bullet(bullet, "bullet", 20));
        // Moves the bullet pool to (0, 0.5, 0), the same local offset as the flame made above.
        manager.bullets.transform.localPosition = new Vector3(0, 0.5f, 0);
        manager.effects = Pool("effects", weapon, 3, effect => Effect(effect, 0.2f));
        return manager;
    }

    static void Bullet(GameObject bullet, string layer, float speed)
    {
        Sphere(bullet, layer, 0.3f);
        Bullet b = bullet.AddComponent<Bullet>();
        b.speed = speed;
        // Only the bullet layer gives energy 1; any other layer gives 5. So enemies firing Bullet
        // on enemyBullet in Musculus and Opticus carry 5 per shot.
        b.energy = layer == "bullet" ? 1 : 5;
    }

    /// <summary>
    /// Needs level.ship already built, since it reads the ship's DamageManager. It wires GameUI to
    /// the heal, settings and pause controls and to the pause and win panels, both made through
    /// Hidden.
    /// </summary>
    static void Hud(Level level)
    {
        GameObject hud = level.hud;
        GameUI ui = hud.AddComponent<GameUI>();
        ui.recoil = 0.25f;
        // Ship and scenery energies both start at 100, and recoil is 0.25.
        ui.ShipEnergy = 100;
        ui.ScenaryEnergy = 100;
        ui.shipDamage = level.ship.GetComponent<DamageManager>();
        ui.healSound = level.Sound("heal");
        ui.healSoundAfter = level.Sound("heal_after");
        Button("heal", hud, ui.OnClickHeal);
        Picture("heal/heal_HealOverlay", hud);
        Picture("battery/bar", hud);
        Label("battery/Text", hud);
        Picture("energy", hud);
        Picture("energy/bar", hud);
        Hidden(Picture("blood", hud).gameObject);
        Hidden(Picture("green", hud).gameObject);
        Button("settings/fx", hud, ui.OnClickFX);
        Picture("settings/fx/bar", hud);
        Button("settings/music", hud, ui.OnClickMusic);
        Picture("settings/music/bar", hud);
        Button("pause_bot", hud, ui.OnClickPause);
        // HUDFPS goes on the fps label's own object.
        Label("fps", hud).gameObject.AddComponent<HUDFPS>();

        GameObject pause = Hidden(Make("pause", hud));
        ui.pausePanel = pause.AddComponent<PausePanelUI>();
        Label("title", pause);
        Labelled("resume", pause, ui.pausePanel.OnClickResume);
        Labelled("restart", pause, ui.pausePanel.OnClickRestart);
        Labelled("main", pause, ui.pausePanel.OnClickMainMenu);

        GameObject win = Hidden(Make("win", hud));
        ui.winUI = win.AddComponent<WinUI>();
        Animator(win, ("win", 0.5f, null));
        Label("title", win);
        Label("description", win);
        // i runs from 1 to 3, giving stars/star_1, stars/star_2 and stars/star_3.
        for (int i = 1; i <= 3; i++) Hidden(Picture("stars/star_" + i, win).gameObject);
        Button("next_bot", win, ui.winUI.OnClickNext);
        Labelled("play_bot", win, ui.winUI.OnClickRestart);
        Labelled("main_bot", win, ui.winUI.OnClickMain);
    }

    /// <summary>
    /// Each level passes its canvas's continue handler: OnClickFactoID in Musculus, OnClickContinue
    /// in Cor and Opticus.
    /// </summary>
    static void Factoid(GameObject hud, System.Action onContinue)
    {
        GameObject factoid = Hidden(Make("factoid", hud));
        Label("description", factoid);
        Labelled("play_bot", factoid, onContinue);
    }

    /// <summary>
    /// Each member tuple is (kind, x, y): kind becomes the member's name, and x, y its local
    /// position in the formation's rotated frame.
    /// </summary>
    static Transform Formation(string path, GameObject parent, Vector3 position, float angle, params (string kind, float x, float y)[] members)
    {
        GameObject formation = Make(path, parent, position);
        formation.transform.localEulerAngles = new Vector3(0, 0, angle);
        foreach ((string kind, float x, float y) in members)
        {
            // Members are plain GameObjects named ship or bomb with no components; only their
            // names and positions carry meaning.
            GameObject member = new GameObject(kind);
            // The member is parented first, so the localPosition set next is measured from the
            // formation and turned by its angle.
            member.transform.SetParent(formation.transform, false);
            member.transform.localPosition = new Vector3(x, y, 0);
        }
        return formation.transform;
    }

    /// <summary>
    /// galaga picks the layout. True puts the renderer and weapon on the ship itself and fires
    /// Bullet; false adds a Renderer child, hangs the weapon there and fires EnemyBullet.
    /// </summary>
    static void EnemyShip(GameObject ship, Level level, bool galaga)
    {
        Sphere(ship, "enemy", 1.2f);
        EnemyShip enemy = ship.AddComponent<EnemyShip>();
        enemy.speed = 3;
        enemy.recoil = 3;
        enemy.energy = 2;
        enemy.hit = level.Sound("hit");
        enemy.explo = level.Sound("explo");
        enemy.propulsor1 = Make("propulsor1", ship);
        enemy.propulsor2 = Make("propulsor2", ship);
        Hidden(Effect(Make("explotion", ship)));
        GameObject body = galaga ? ship : Make("Renderer", ship);
        Renderer(body);
        Pool weapon = Pool("weapon", body, 4, bullet =>
        {
            if (galaga) Bullet(bullet, "enemyBullet", 10);
            else EnemyBullet(bullet);
        });
        // The weapon is turned 180 degrees about z for galaga ships and 270 about x otherwise, and
        // in both cases sits 1.5 below its parent in local y.
        weapon.transform.localEulerAngles = galaga ? new Vector3(0, 0, 180) : new Vector3(270, 0, 0);
        weapon.transform.localPosition = new Vector3(0, -1.5f, 0);
    }

    static void EnemyBullet(GameObject bullet)
    {
        Sphere(bullet, "cor_enemyBullet", 0.3f);
        EnemyBullet b = bullet.AddComponent<EnemyBullet>();
        b.speed = 10;
        b.energy = 5;
    }

    /// <summary>
    /// What both kinds of bomb find on their object: the halo, the bomb, its sun and explosions.
    /// </summary>
    static void BombParts(GameObject bomb, string layer)
    {
        // Shared by Bomb and OpticusBomb, which differ only in the layer passed here and the
        // script they add afterwards.
        Sphere(bomb, layer, 1);
        bomb.AddComponent<Halo>();
        Renderer(Make("bomb", bomb), 2);
        Make("sun", bomb);
        Hidden(Make("explotion", bomb));
        Hidden(Make("damageExplotion", bomb));
    }

    static void Bomb(GameObject bomb, Level level)
    {
        BombParts(bomb, "bomb");
        // Bomb has energy 3, speed 3 and damage 10, against OpticusBomb's 2, 4 and 10.
        Bomb b = bomb.AddComponent<Bomb>();
        b.energy = 3;
        b.speed = 3;
        b.damage = 10;
        b.hit = level.Sound("hit");
        b.explo = level.Sound("explo");
    }

    static void Rock(GameObject rock, Level level)
    {
        Sphere(rock, "asteroid", 2);
        Rock r = rock.AddComponent<Rock>();
        // Each rock's speed range is 3 to 6, and both of its models, rock0 and rock1, get a
        // renderer.
        r.speedMinMax = new Vector2(3, 6);
        r.damage = 5;
        r.exploAU = level.Sound("explo");
        r.explo = Hidden(Make("explo", rock));
        r.fire = Make("fire", rock);
        r.rocks = new[] { Make("rock0", rock), Make("rock1", rock) };
        foreach (GameObject model in r.rocks) Renderer(model);
    }

    static void OpticusEnemy(GameObject ship, Level level)
    {
        Sphere(ship, "op_enemy", 1.5f);
        Renderer(Hidden(Make("ship", ship)));
        Hidden(Effect(Make("introFX", ship), 0.8f));
        OpticusEnemy enemy = ship.AddComponent<OpticusEnemy>();
        // The enemy's radius range is 15 to 25, while OpticusBomb gets 25 to 35. It fires Bullet
        // on enemyBullet, so its shots carry energy 5.
        enemy.minMaxRadius = new Vector2(15, 25);
        enemy.speed = 0.5f;
        enemy.recoil = 3;
        enemy.energy = 2;
        enemy.hit = level.Sound("hit");
        enemy.explo = level.Sound("explo");
        enemy.propulsor1 = Make("propulsor1", ship);
        enemy.propulsor2 = Make("propulsor2", ship);
        enemy.explotion = Hidden(Effect(Make("explotion", ship)));
        enemy.bulletPool = Pool("weapon", ship, 4, bullet => Bullet(bullet, "enemyBullet", 10));
    }

    static void OpticusBomb(GameObject bomb)
    {
        BombParts(bomb, "op_bomb");
        OpticusBomb b = bomb.AddComponent<OpticusBomb>();
        b.energy = 2;
        b.speed = 4;
        b.damage = 10;
        b.minMaxRadius = new Vector2(25, 35);
        b.introFX = Hidden(Effect(Make("introFX", bomb), 0.8f));
    }

    /// <summary>
    /// count is per pool, so a count of 3 gives three foods and three waters. Sphere runs before
    /// kind, so kind sees each item already on its food or water layer.
    /// </summary>
    static PowerupManager Powerups(Vector3 position, int count, System.Action<GameObject> kind)
    {
        GameObject spawner = Make("powerups", null, position);
        PowerupManager manager = spawner.AddComponent<PowerupManager>();
        manager.foods = Pool("foods", spawner, count, item => { Sphere(item, "food", 1, true); kind(item); });
        manager.waters = Pool("waters", spawner, count, item => { Sphere(item, "water", 1, true); kind(item); });
        return manager;
    }

    static void Wall(GameObject walls, string name, Vector3 position, Vector3 size)
    {
        GameObject wall = Make(name, walls, position);
        // BoxCollider size is the full extent, so (2, 100, 20) gives a wall 2 thick and 100 tall.
        wall.AddComponent<BoxCollider>().size = size;
        wall.AddComponent<ExternalBoundaries>();
    }
}
