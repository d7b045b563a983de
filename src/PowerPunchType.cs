// count stands for no power punch.
public enum PowerPunchType { great_ball_of_fire, aaatatata, huge_punch, count }
