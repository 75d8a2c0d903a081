public enum Arrow { Next, Back }

// Kept beside Arrow: a file named Arrow_setting.cs would clash with arrow_setting.cs where names ignore case.
public enum Arrow_setting { next_laps, back_laps, next_difficulty, back_difficulty }
