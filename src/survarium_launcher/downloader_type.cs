/*
 * The two download methods a user can pick in settings_form.
 */
namespace survarium_launcher
{
    public enum downloader_type
    {
        direct,
        torrent
    }
}
