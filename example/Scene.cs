// The scene that the game's scripts look up, made as a scene load would make it: bare objects with
// blank art, wired as the editor would wire them. Public, so that the tests load the same scene.
using UnityEngine;

public class Scene
{
	/// <summary>The layer of walls that the camera keeps its line of sight clear of.</summary>
	public const int WALL_LAYER = 8;

	public GameUI ui;
	public VehicleControl car;
	public People people;
	public NpcCar npc;
	public VehicleCamera camera;
	public MapMini minimap;

	/// <summary>Clears the engine and builds the scene; its scripts wake on the first frame.</summary>
	public static Scene Load()
	{
		Engine.Clear();
		Scene s = new Scene();

		Transform ui = Add(null, "UI").transform;
		foreach (string path in new[] { "GameUI/Action", "GameUI/Ward/Back", "GameUI/Ward/For", "GameUI/Restart",
			"GameUI/Resume", "GameUI/Life/life1", "GameUI/Life/life2", "GameUI/Life/life3", "SuccessForm/Next",
			"SuccessForm/Back", "stage/Back", "MainDlg/Play", "MainDlg/Gift", "MainDlg/Music/Music", "MainDlg/Music/closeMusic", "fail/replay" })
			Add(ui, path);
		Add(ui, "GameUI/Pause", 420, 280);
		Add(ui, "GameUI/Menu", 900, 0);
		Add(ui, "GameUI/Brake", -380, -250);
		Add(ui, "GameUI/Acc", 380, -250);
		Add(ui, "MainDlg/More", 0, -120);
		foreach (string path in new[] { "GameUI/Time/time", "GameUI/money/moneyNum", "GameUI/money/target",
			"GameUI/people/peopleNum", "GameUI/people/target", "SuccessForm/money/moneyNum", "SuccessForm/money/target",
			"SuccessForm/people/peopleNum", "SuccessForm/people/target" })
			Add(ui, path).AddComponent<UILabel>();
		for (int i = 0; i < 15; i++)
			Add(ui, "stage/button1/button" + i.ToString("00") + "/Label").AddComponent<UILabel>().text = (i + 1).ToString();
		Add(ui, "GameUI").AddComponent<BackWard>();
		ui.Find("GameUI/Ward/Back").gameObject.SetActive(false);
		ui.Find("MainDlg/Music/closeMusic").gameObject.SetActive(false);
		ui.Find("fail").gameObject.SetActive(false);

		Transform people = Add(null, "people").transform;
		for (int i = 1; i <= 30; i++)
		{
			// Pairs 1 and 2 wait on the road ahead of the car, the others off the road.
			float x = i <= 2 ? 0 : 100 + 20 * i, z = i == 1 ? 40 : i == 2 ? 180 : 0;
			Transform start = Add(people, "start/start" + i, x, 0, z).transform;
			Add(start, "sign").AddComponent<BoxCollider>().size = new Vector3(6, 2, 10);
			Add(start, "people").AddComponent<Animation>().Play("stop");
			Transform end = Add(people, "end/end" + i, x, 0, z + 100).transform;
			Add(end, "sign").AddComponent<BoxCollider>().size = new Vector3(6, 2, 10);
		}
		s.people = people.gameObject.AddComponent<People>();

		GameObject car = Add(null, "Car", 0, 0.5f, 0);
		s.car = car.AddComponent<VehicleControl>();
		car.AddComponent<Rigidbody>();
		BoxCollider carBox = car.AddComponent<BoxCollider>();
		carBox.size = new Vector3(2, 1, 4);
		CheckCar check = car.AddComponent<CheckCar>();
		check.player = s.car;
		check.people = s.people;
		check.collider = carBox;
		s.people.Car = s.car;

		// Obstacles on the road behind the car.
		string[] tags = { "RoadBlock", "Tree", "Building" };
		for (int i = 0; i < tags.Length; i++)
		{
			GameObject obstacle = Add(null, tags[i], 0, 0.5f, -12 - 6 * i);
			obstacle.tag = tags[i];
			obstacle.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
		}

		GameObject cam = Add(null, "Main Camera", 0, 5.5f, -20);
		cam.AddComponent<Camera>();
		s.camera = cam.AddComponent<VehicleCamera>();
		s.camera.target = car.transform;
		s.camera.lineOfSightMask = 1 << WALL_LAYER;

		// Traffic in the next lane.
		GameObject npc = Add(null, "NpcCar", 4, 0.5f, 10);
		npc.tag = "Car";
		npc.AddComponent<Rigidbody>().isKinematic = true;
		npc.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		s.npc = npc.AddComponent<NpcCar>();
		s.npc.wheels = new Transform[4];
		for (int i = 0; i < 4; i++)
			s.npc.wheels[i] = Add(npc.transform, "wheel" + i, i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f).transform;
		s.npc.mainCamera = cam.transform;

		s.minimap = Add(null, "MiniMap").AddComponent<MapMini>();
		check.mapmini = s.minimap;

		s.ui = ui.gameObject.AddComponent<GameUI>();
		s.ui.player = s.car;
		s.ui.people = s.people;
		s.ui.mapmini = s.minimap;
		s.ui.vc = s.camera;
		s.ui.center = new Vector3(130, 130, 0);
		return s;
	}

	/// <summary>
	/// Makes what is missing of an "a/b/c" path below parent (or at the root) and places its last object.
	/// </summary>
	static GameObject Add(Transform parent, string path, float x = 0, float y = 0, float z = 0)
	{
		Transform t = parent;
		foreach (string name in path.Split('/'))
		{
			Transform next = t ? t.Find(name) : null;
			if (!next)
			{
				next = new GameObject(name).transform;
				next.SetParent(t, false);
			}
			t = next;
		}
		t.localPosition = new Vector3(x, y, z);
		return t.gameObject;
	}
}
