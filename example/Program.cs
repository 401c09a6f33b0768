// The start: plays the host's part that Unity's editor and player would. Level builds one sniper
// level as its scene file would, and Main drives it with frames, touches and trigger contacts.
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    public GameObject Explosion, BarrelExplosion, TruckExplosion, Controls, Scope, LevelFail, Loading, FailDialog,
        LevelComplete, CompleteDialog, GunObject, View, Player, Enemy, Truck, TruckBarrel, LoneBarrel, SniperTrigger, PlayerZone;
    public Image HealthBar;

    public Level()
    {
        // Loading level 1 first marks every object already in the scene destroyed and empties the
        // scene list, so an earlier Level's objects stop counting as alive and only objects made
        // below belong to this level.
        Application.LoadLevelAsync(1);
        Input.touches = new Touch[0];
        // The touch positions used by Main and the tests are measured against this 1000 by 500
        // screen: a drag beginning at (500, 250) turns the view, while ones beginning at (500, 50)
        // or (900, 250) do not.
        Screen.width = 1000;
        Screen.height = 500;
        Explosion = new GameObject("Explosion");
        Explosion.AddComponent<AudioSource>();
        // Hidden objects start inactive and are shown later by the scripts that hold them.
        BarrelExplosion = Hidden("BarrelExplosion");
        TruckExplosion = Hidden("TruckExplosion");
        Controls = new GameObject("Controls");
        Scope = new GameObject("Scope");
        LevelFail = new GameObject("LevelFail");
        // LevelFail is switched off below, and a foe reaching PlayerZone switches it on again.
        FailScript fail = LevelFail.AddComponent<FailScript>();
        fail.Loading = Loading = Hidden("Loading");
        fail.GP_Controls = Controls;
        fail.FailDialog = FailDialog = Hidden("FailDialog");
        LevelFail.SetActive(false);
        LevelComplete = new GameObject("LevelComplete");
        // The chained assignment keeps the dialog both in this field and in the script's field, so
        // Main and the tests can read the same object the script opens.
        LevelComplete.AddComponent<LevelCompleteScript>().CompleteDialog = CompleteDialog = Hidden("CompleteDialog");
        HealthBar = new GameObject("HealthBar").AddComponent<Image>();
        GunObject = new GameObject("Gun");
        GunObject.AddComponent<Gun>();
        View = new GameObject("View");
        View.AddComponent<MoveAround>().Gun = GunObject;
        Player = new GameObject("Player");
        Player.transform.position = new Vector3(0, 5, 0);
        // With this factor a 10-pixel vertical drag tips the player to 355 degrees, as
        // RotatePlayerTurnsOnlyWithATouch checks.
        Player.AddComponent<RotatePlayer>().RotationSpeedFactor = 0.5f;
        Enemy = new GameObject("Enemy");
        Enemy.tag = "Enemy";
        Enemy.transform.position = new Vector3(10, 0, 10);
        Enemy.AddComponent<Collider>();
        // The Animation indexer creates the state the first time a name is used, so this line both
        // registers the clip and gives it a length of one second.
        Enemy.AddComponent<Animation>()["ShootStraight"].length = 1;
        Enemy.AddComponent<SWS.splineMove>();
        Truck = new GameObject("Truck");
        Truck.tag = "Truck";
        Truck.transform.position = new Vector3(-10, 0, 30);
        Truck.AddComponent<Collider>();
        TruckBarrel = new GameObject("TruckBarrel");
        // Because of this parent, the barrel's world position includes the truck's (-10, 0, 30),
        // and the barrel stops counting as alive once the truck is destroyed.
        TruckBarrel.transform.parent = Truck.transform;
        BarrelHitScript barrel = TruckBarrel.AddComponent<BarrelHitScript>();
        barrel.Explosion = BarrelExplosion;
        barrel.ExplosionTruck = TruckExplosion;
        LoneBarrel = new GameObject("LoneBarrel");
        LoneBarrel.transform.position = new Vector3(5, 0, 15);
        barrel = LoneBarrel.AddComponent<BarrelHitScript>();
        // A barrel marked alone explodes at its own position: the clone lands at z 15.
        barrel.isAlone = true;
        barrel.Explosion = BarrelExplosion;
        SniperTrigger = new GameObject("SniperTrigger");
        EnemySniperRun sniper = SniperTrigger.AddComponent<EnemySniperRun>();
        sniper.Player = Player;
        sniper.HealthBar = HealthBar;
        // One hit takes a quarter off the bar: 1 becomes 0.75 two seconds after the enemy stops.
        sniper.Damage = 0.25f;
        PlayerZone = new GameObject("PlayerZone");
        NewAllKill zone = PlayerZone.AddComponent<NewAllKill>();
        zone.Enemy = new[] { Enemy };
        zone.FailObj = LevelFail;
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    // Frames of an eighth of a second, which scaled time adds up exactly.
    public void Run(float seconds)
    {
        // The bound seconds * 8 is a float, so a span that is not a whole number of eighths rounds
        // up: 0.1 gives one frame, and 2.5 gives twenty.
        for (int i = 0; i < seconds * 8; i++)
            PlayerLoop.Frame(0.125f);
    }

    // One frame with one touch.
    public void Touch(TouchPhase phase, float x, float y, float dx, float dy)
    {
        // The touch stays set after this frame, so later Run calls go on seeing it until touches
        // are cleared.
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) } };
        Run(0.125f);
    }

    /// <summary>
    /// Only colliders tagged Bullet set off a barrel; an untagged one leaves it standing.
    /// </summary>
    public static Collider Bullet()
    {
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        return bullet.AddComponent<Collider>();
    }
}

static class Program
{
    static void Main()
    {
        Level level = new Level();
        level.Touch(TouchPhase.Began, 500, 250, 0, 0);
        level.Touch(TouchPhase.Moved, 520, 260, 20, 10);
        level.Touch(TouchPhase.Ended, 520, 260, 0, 0);
        // Clearing the touch stops the following Run frames from turning the view and player
        // again.
        Input.touches = new Touch[0];
        Debug.Log("View: " + level.View.transform.localEulerAngles + ", player: " + level.Player.transform.localEulerAngles);

        level.LoneBarrel.SendMessage("OnTriggerEnter", Level.Bullet());
        level.TruckBarrel.SendMessage("OnTriggerEnter", Level.Bullet());
        // Destroy only takes effect at the end of a frame, so this frame is what makes the truck
        // test as gone.
        level.Run(0.125f);
        Debug.Log("Barrels shown: " + level.LoneBarrel.activeSelf + ", " + level.TruckBarrel.activeSelf + "; truck gone: " + !level.Truck);

        // The enemy walking into the trigger pauses its path and plays its shooting clip.
        level.SniperTrigger.SendMessage("OnTriggerEnter", level.Enemy.GetComponent<Collider>());
        Debug.Log("Enemy paused: " + level.Enemy.GetComponent<SWS.splineMove>().paused + ", clip: " + level.Enemy.animation.playing);
        // Two seconds after stopping, the enemy's shot lowers the health bar.
        level.Run(2);
        Debug.Log("Health bar: " + level.HealthBar.fillAmount);
        // Three more seconds and the enemy runs on: paused is cleared and a running clip plays.
        level.Run(3);
        Debug.Log("Enemy paused: " + level.Enemy.GetComponent<SWS.splineMove>().paused + ", clip: " + level.Enemy.animation.playing);

        GameObject.Destroy(level.Enemy);
        // With the only listed enemy gone, the complete dialog opens 2.5 seconds later.
        level.Run(2.5f);
        Debug.Log("Complete dialog open: " + level.CompleteDialog.activeSelf);

        level = new Level();
        level.Run(0.125f);
        // The truck reaching the player zone fails the level; the fail dialog follows about three
        // seconds later.
        level.PlayerZone.SendMessage("OnTriggerEnter", level.Truck.GetComponent<Collider>());
        level.Run(3.125f);
        Debug.Log("Fail dialog open: " + level.FailDialog.activeSelf);
        level.LevelFail.GetComponent<FailScript>().Restart();
        // Restart loads level 1 after about a second of frames.
        level.Run(1.125f);
        Debug.Log("Level loaded: " + Application.loadedLevel);
    }
}
