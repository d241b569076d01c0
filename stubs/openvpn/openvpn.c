/* Stand-in for the OpenVPN program, built by the setup into the stand-in install folder's bin.
   Started as `openvpn --config FILE`, it reads the configuration written by PTP, checks that the
   files it names (ca, cert, key, auth-user-pass) exist, prints progress lines as OpenVPN does and
   "Initialization Sequence Completed", then runs until it is ended. It opens no tunnel. */
#include <stdio.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

static void say(const char *what, const char *arg)
{
    char stamp[64];
    time_t now = time(NULL);
    strftime(stamp, sizeof stamp, "%a %b %d %H:%M:%S %Y", localtime(&now));
    printf("%s %s%s\n", stamp, what, arg);
    fflush(stdout);
}

int main(int argc, char **argv)
{
    const char *needed[] = { "ca", "cert", "key", "auth-user-pass" };
    char line[4096], key[64], value[4000], remote[4000] = "";
    const char *config = NULL;
    int found = 0;

    for (int i = 1; i + 1 < argc; i++)
        if (strcmp(argv[i], "--config") == 0)
            config = argv[i + 1];
    FILE *file = config ? fopen(config, "r") : NULL;
    if (file == NULL) {
        say("Options error: cannot read the configuration file ", config ? config : "(none given)");
        return 1;
    }
    say("OpenVPN stand-in, configuration ", config);
    while (fgets(line, sizeof line, file)) {
        if (sscanf(line, "%63s \"%3999[^\"]\"", key, value) != 2 && sscanf(line, "%63s %3999[^\n]", key, value) != 2)
            continue;
        if (strcmp(key, "remote") == 0)
            strcpy(remote, value);
        for (int k = 0; k < 4; k++) {
            if (strcmp(key, needed[k]) != 0)
                continue;
            if (access(value, R_OK) != 0) {
                say("Options error: cannot read the file ", value);
                return 1;
            }
            say("Using file ", value);
            found++;
        }
    }
    fclose(file);
    if (found < 4) {
        say("Options error: ca, cert, key and auth-user-pass are all needed", "");
        return 1;
    }
    say("TCP/UDP: connecting to ", remote);
    say("Peer Connection Initiated with ", remote);
    say("Initialization Sequence Completed", "");
    for (;;)
        pause();
}
