using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace EvvaZa.Core.Tests;

/// <summary>
/// Starts one storage server from its Debian, npm or pip package on 127.0.0.1 and a free port, with its
/// own configuration in a temp folder, and stops it again. FTP and SFTP log in as the local user
/// storagetest (password StorageTest9), which .ci/run creates.
/// </summary>
public sealed class StorageServer : IDisposable
{
    public const string User = "storagetest";
    public const string Password = "StorageTest9";

    private readonly Process _process;

    public string Folder { get; }

    /// <summary>Where uploads land on disk.</summary>
    public string DataFolder { get; }

    public int Port { get; }

    private StorageServer(string folder, string dataFolder, int port, string fileName, string arguments)
    {
        Folder = folder;
        DataFolder = dataFolder;
        Port = port;
        _process = Process.Start(new ProcessStartInfo(fileName, arguments)
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        })!;
        _process.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        WaitForPort(port);
    }

    public static int FreePort()
    {
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private void WaitForPort(int port)
    {
        var stopwatch = Stopwatch.StartNew();
        while (stopwatch.Elapsed < TimeSpan.FromSeconds(15))
        {
            if (_process.HasExited)
            {
                throw new InvalidOperationException($"{_process.StartInfo.FileName} exited with {_process.ExitCode}");
            }

            try
            {
                using var client = new TcpClient();
                client.Connect(System.Net.IPAddress.Loopback, port);
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }

        throw new TimeoutException($"{_process.StartInfo.FileName} did not listen on {port}");
    }

    private static (string Folder, string Data) CreateFolders(string name)
    {
        string folder = Path.Combine(Path.GetTempPath(), $"evvaza-{name}-{Guid.NewGuid():N}");
        string data = Path.Combine(folder, "data");
        Directory.CreateDirectory(data);
        // The daemons write as the login user or www-data.
        File.SetUnixFileMode(folder, (UnixFileMode)0b111_111_111);
        File.SetUnixFileMode(data, (UnixFileMode)0b111_111_111);
        return (folder, data);
    }

    public static StorageServer StartFtp()
    {
        var (folder, data) = CreateFolders("vsftpd");
        int port = FreePort();
        int passive = FreePort();
        File.WriteAllText(Path.Combine(folder, "vsftpd.conf"), $"""
            listen=YES
            listen_address=127.0.0.1
            listen_port={port}
            background=NO
            anonymous_enable=NO
            local_enable=YES
            write_enable=YES
            local_umask=022
            pasv_enable=YES
            pasv_address=127.0.0.1
            pasv_min_port={passive}
            pasv_max_port={passive + 40}
            secure_chroot_dir=/var/run/vsftpd/empty
            pam_service_name=vsftpd
            seccomp_sandbox=NO
            userlist_enable=NO

            """);
        Directory.CreateDirectory("/var/run/vsftpd/empty");
        return new StorageServer(folder, data, port, "/usr/sbin/vsftpd", Path.Combine(folder, "vsftpd.conf"));
    }

    public static StorageServer StartSftp()
    {
        var (folder, data) = CreateFolders("sshd");
        int port = FreePort();
        string key = Path.Combine(folder, "host_ed25519");
        Process.Start("ssh-keygen", $"-q -t ed25519 -N \"\" -f \"{key}\"")!.WaitForExit();
        File.WriteAllText(Path.Combine(folder, "sshd_config"), $"""
            Port {port}
            ListenAddress 127.0.0.1
            HostKey {key}
            PidFile {folder}/sshd.pid
            PasswordAuthentication yes
            KbdInteractiveAuthentication no
            UsePAM yes
            AllowUsers {User}
            Subsystem sftp internal-sftp

            """);
        // sshd's privilege separation folder; Debian creates it only when the service starts.
        Directory.CreateDirectory("/run/sshd");
        return new StorageServer(folder, data, port, "/usr/sbin/sshd", $"-D -e -f \"{folder}/sshd_config\"");
    }

    public static StorageServer StartWebDav()
    {
        var (folder, data) = CreateFolders("apache2");
        int port = FreePort();
        string hash = Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes(Password)));
        File.WriteAllText(Path.Combine(folder, "htpasswd"), $"{User}:{{SHA}}{hash}\n");
        const string modules = "/usr/lib/apache2/modules";
        File.WriteAllText(Path.Combine(folder, "apache2.conf"), $"""
            ServerRoot "{folder}"
            ServerName 127.0.0.1
            Listen 127.0.0.1:{port}
            PidFile {folder}/apache2.pid
            ErrorLog {folder}/error.log
            LoadModule mpm_event_module {modules}/mod_mpm_event.so
            LoadModule authn_core_module {modules}/mod_authn_core.so
            LoadModule authn_file_module {modules}/mod_authn_file.so
            LoadModule authz_core_module {modules}/mod_authz_core.so
            LoadModule authz_user_module {modules}/mod_authz_user.so
            LoadModule auth_basic_module {modules}/mod_auth_basic.so
            LoadModule alias_module {modules}/mod_alias.so
            LoadModule dav_module {modules}/mod_dav.so
            LoadModule dav_fs_module {modules}/mod_dav_fs.so
            User www-data
            Group www-data
            DavLockDB {folder}/DavLock
            DocumentRoot {data}
            Alias /dav {data}
            <Directory {data}>
                Dav On
                AuthType Basic
                AuthName dav
                AuthUserFile {folder}/htpasswd
                Require valid-user
            </Directory>

            """);
        return new StorageServer(folder, data, port, "/usr/sbin/apache2", $"-f \"{folder}/apache2.conf\" -DFOREGROUND");
    }

    /// <summary>
    /// moto's S3 in server mode (pip moto[server], which .ci/run installs) with its IAM check on, so each request's
    /// signature is checked: one user allowed s3:*, whose key pair the launcher writes to Folder/key, and the bucket.
    /// moto's check refuses a signed listing whose prefix holds a "/", so a test listing a folder turns the check off.
    /// </summary>
    public static StorageServer StartS3(string bucket, bool checkSignatures = true)
    {
        var (folder, data) = CreateFolders("moto");
        int port = FreePort();
        File.WriteAllText(Path.Combine(folder, "moto_s3.py"), """
            import json, sys, threading, boto3
            from moto import mock_aws, settings
            from moto.server import ThreadedMotoServer
            port, bucket, key_file, check = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4] == "1"
            with mock_aws():
                iam = boto3.client("iam", region_name="us-east-1")
                iam.create_user(UserName="recorder")
                iam.put_user_policy(UserName="recorder", PolicyName="s3", PolicyDocument=json.dumps(
                    {"Version": "2012-10-17", "Statement": [{"Effect": "Allow", "Action": "s3:*", "Resource": "*"}]}))
                key = iam.create_access_key(UserName="recorder")["AccessKey"]
                boto3.client("s3", region_name="us-east-1").create_bucket(Bucket=bucket)
                with open(key_file, "w") as f:
                    f.write(key["AccessKeyId"] + "\n" + key["SecretAccessKey"] + "\n")
                if check:
                    settings.INITIAL_NO_AUTH_ACTION_COUNT = 0  # from here on every request is signed and checked
                ThreadedMotoServer(ip_address="127.0.0.1", port=port, verbose=False).start()
                threading.Event().wait()

            """);
        return new StorageServer(folder, data, port, "python3", $"\"{folder}/moto_s3.py\" {port} {bucket} \"{folder}/key\" {(checkSignatures ? 1 : 0)}");
    }

    public void Dispose()
    {
        try
        {
            if (!_process.HasExited)
            {
                _process.Kill(entireProcessTree: true);
                _process.WaitForExit(5000);
            }
        }
        catch (InvalidOperationException)
        {
        }

        // apache2 and sshd fork their own children; their pid files name the parent.
        foreach (var pidFile in Directory.GetFiles(Folder, "*.pid"))
        {
            if (int.TryParse(File.ReadAllText(pidFile).Trim(), out int pid))
            {
                try { Process.GetProcessById(pid).Kill(entireProcessTree: true); } catch (ArgumentException) { } catch (InvalidOperationException) { }
            }
        }

        _process.Dispose();
        try { Directory.Delete(Folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }
}
