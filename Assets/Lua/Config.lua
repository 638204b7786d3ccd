-- Build flags and the scene the host enters
Config =
{
    RELEASE_VERSION = true,
    IS_IPHONE_X = false,
}

-- themeKey is the folder under Assets/Themes; the host sets it before it loads the slot scene
Scene =
{
    themeKey = "",
}
