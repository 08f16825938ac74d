using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The Olympic cup: sixteen teams in four groups of four, three rounds each, then quarter-finals
/// (A1-B2, B1-A2, C1-D2, D1-C2), semi-finals and the final. fase 1 is the group phase, 2 to 4 the
/// knockout rounds; jornada is the group round, 1 to 3. The player's team is equipo, always team1.
/// </summary>
public class Competicion {
	public const string PREFS_KEY = "Eurocup";

	public Fase[] fases;
	public int fase = 1;
	public int jornada = 1;
	public int equipo;
	public int dificultad;
	public int tiempo_partidos;

	public Competicion() {}

	// Groups in the teams' order: 0-3 in A, 4-7 in B, and so on.
	public Competicion(int teamCount) { makeGroups(Enumerable.Range(0, teamCount).ToArray()); }

	private void makeGroups(int[] ids) {
		fases = new Fase[4];
		fases[0] = new Fase { grupos = new Grupo[4] };
		for (int g = 0; g < 4; g++) {
			int[] t = ids.Skip(g * 4).Take(4).ToArray();
			fases[0].grupos[g] = new Grupo {
				equipos = t.Select(id => new Equipo { id = id }).ToArray(),
				// Every team meets the other three, one match a round.
				jornadas = new[] { new Jornada(t[0], t[1], t[2], t[3]), new Jornada(t[0], t[2], t[1], t[3]), new Jornada(t[0], t[3], t[1], t[2]) }
			};
		}
	}

	public void ShuffleTeams() {
		int[] ids = fases[0].grupos.SelectMany(g => g.equipos).Select(e => e.id).OrderBy(id => Random.value).ToArray();
		makeGroups(ids);
	}

	public Partido[] currentGames() {
		if (fase == 1) return fases[0].grupos.SelectMany(g => g.jornadas[jornada - 1].partidos).ToArray();
		return fases[fase - 1].grupos[0].jornadas[0].partidos;
	}

	// The player's match in the current round; none once its team is out.
	public Partido playerGame() { return currentGames().FirstOrDefault(p => p.equipo1 == equipo || p.equipo2 == equipo); }

	/// <summary>
	/// Takes the player's result (the player is team1 in the match) and plays out the round's other
	/// matches. Answers the scene to go to: PenaltiesLevel for a drawn knockout match still
	/// without a penalty winner, group_games after a group round, finals_games after a knockout one.
	/// </summary>
	public string EndMatch(int goalsPlayer, int goalsRival, int penaltyWinner) {
		Partido game = playerGame();
		if (fase > 1 && goalsPlayer == goalsRival && penaltyWinner == 0) return "PenaltiesLevel";
		bool home = game.equipo1 == equipo;
		game.goles1 = home ? goalsPlayer : goalsRival;
		game.goles2 = home ? goalsRival : goalsPlayer;
		game.jugado = 1;
		if (fase > 1) game.ganador = goalsPlayer > goalsRival || (goalsPlayer == goalsRival && penaltyWinner == 1) ? equipo : (home ? game.equipo2 : game.equipo1);
		Team[] teams = XMLParser.loadTeams();
		foreach (Partido p in currentGames())
			if (p.jugado == 0) p.simulate(teams, fase > 1);
		string scene = "finals_games";
		if (fase == 1) {
			foreach (Grupo g in fases[0].grupos) g.addResults(g.jornadas[jornada - 1]);
			if (jornada < 3) jornada++;
			else startKnockout();
			scene = "group_games";
		}
		save();
		return scene;
	}

	private void startKnockout() {
		int[][] pos = fases[0].grupos.Select(g => { g.SortTeams(); return g.equipos.Select(e => e.id).ToArray(); }).ToArray();
		fases[1] = Fase.knockout(new[] { pos[0][0], pos[1][1], pos[1][0], pos[0][1], pos[2][0], pos[3][1], pos[3][0], pos[2][1] });
		fase = 2;
	}

	public bool roundPlayed() { return currentGames().All(p => p.jugado != 0); }

	// The player is out once its team has no match in the knockout round (it went no further than
	// the groups) or a knockout match is lost, and done once the final is played.
	public bool finished() { return fase > 1 && (playerGame() == null || roundPlayed() && (fase == 4 || playerGame().ganador != equipo)); }

	// The winners of this knockout round meet in pairs, in order.
	public void nextPhase() {
		fases[fase] = Fase.knockout(currentGames().Select(p => p.ganador).ToArray());
		fase++;
	}

	public void save() {
		PlayerPrefs.SetString(PREFS_KEY, JsonSerializer.Serialize(this, options));
		PlayerPrefs.Save();
	}

	public static Competicion load() {
		string saved = PlayerPrefs.GetString(PREFS_KEY, string.Empty);
		return saved == string.Empty ? null : JsonSerializer.Deserialize<Competicion>(saved, options);
	}

	public static void clear() {
		GlobalData.currenteurocup = null;
		PlayerPrefs.DeleteKey(PREFS_KEY);
		PlayerPrefs.Save();
	}

	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
}

public class Fase {
	public Grupo[] grupos;

	// One group with one round holding the knockout matches, the teams paired in order.
	public static Fase knockout(int[] ids) {
		Jornada j = new Jornada { partidos = new Partido[ids.Length / 2] };
		for (int i = 0; i < j.partidos.Length; i++) j.partidos[i] = new Partido { equipo1 = ids[2 * i], equipo2 = ids[2 * i + 1] };
		return new Fase { grupos = new[] { new Grupo { equipos = new Equipo[0], jornadas = new[] { j } } } };
	}
}

public class Grupo {
	public Equipo[] equipos;
	public Jornada[] jornadas;

	// By points (3 a win, 1 a draw), then goal difference, then goals for.
	public void SortTeams() {
		equipos = equipos.OrderByDescending(e => e.puntos).ThenByDescending(e => e.goles_favor - e.goles_contra).ThenByDescending(e => e.goles_favor).ToArray();
	}

	public void addResults(Jornada j) {
		foreach (Partido p in j.partidos) {
			equipos.First(e => e.id == p.equipo1).addResult(p.goles1, p.goles2);
			equipos.First(e => e.id == p.equipo2).addResult(p.goles2, p.goles1);
		}
	}
}

public class Jornada {
	public Partido[] partidos;
	public Jornada() {}
	public Jornada(int a, int b, int c, int d) { partidos = new[] { new Partido { equipo1 = a, equipo2 = b }, new Partido { equipo1 = c, equipo2 = d } }; }
}

public class Partido {
	public int equipo1;
	public int equipo2;
	public int goles1;
	public int goles2;
	public int jugado;
	// In a knockout round, the team that goes on.
	public int ganador = -1;

	// Each of five chances is a goal more often for the stronger side; a knockout tie goes on
	// to the side that scores next.
	public void simulate(Team[] teams, bool knockout) {
		float edge = (teams[equipo1].level - teams[equipo2].level) * 0.1f;
		for (int i = 0; i < 5; i++) {
			if (Random.value < 0.25f + edge) goles1++;
			if (Random.value < 0.25f - edge) goles2++;
		}
		jugado = 1;
		if (knockout) ganador = goles1 > goles2 || (goles1 == goles2 && Random.value < 0.5f + edge) ? equipo1 : equipo2;
	}
}

public class Equipo {
	public int id;
	public int partidos_jugados;
	public int partidos_ganados;
	public int partidos_empatados;
	public int partidos_perdidos;
	public int goles_favor;
	public int goles_contra;
	public int puntos;

	public void addResult(int scored, int conceded) {
		partidos_jugados++;
		goles_favor += scored;
		goles_contra += conceded;
		if (scored > conceded) { partidos_ganados++; puntos += 3; }
		else if (scored == conceded) { partidos_empatados++; puntos++; }
		else partidos_perdidos++;
	}
}
